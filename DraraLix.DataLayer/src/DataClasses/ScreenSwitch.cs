namespace DraraLix.DataLayer.DataClasses {
   /// <summary>
   /// Switch drawn on a schematic screen; the open or closed state picks which of the two angles is
   /// used.
   /// </summary>
   public partial class ScreenSwitch : ScreenElement {
		#region IsOpen property

		private bool _isOpen;

		/// <summary>
		/// Doe sUn zien of de Switch open staat
		/// </summary>
		public bool IsOpen {
			get { return _isOpen; }
			set { SetProperty(ref _isOpen, value); }
		}

		#endregion

		#region OpenIsOk property

		private bool _openIsOk;

		public bool OpenIsOk {
			get { return _openIsOk; }
			set { SetProperty(ref _openIsOk, value); }
		}

		#endregion

		#region AngleOpen property

		private double _angleOpen;

		/// <summary>
		/// Hoek in rad, positief tegen de klok in
		/// </summary>
		public double AngleOpen {
			get { return _angleOpen; }
			set { SetProperty(ref _angleOpen, value); }
		}

		#endregion

		#region AngleClosed property

		private double _angleClosed;

		/// <summary>
		/// Hoek in rad, positief tegen de klok in
		/// </summary>
		public double AngleClosed {
			get { return _angleClosed; }
			set { SetProperty(ref _angleClosed, value); }
		}

		#endregion

		#region (Inherited from BaseDataClass)

		/// <summary>
		/// Per-column validation for data-bound forms: the stale entry for this column is dropped
		/// first, so a fixed value stops counting as an error.
		/// </summary>
		public override string this[string columnName] {
			get {
				string result = null;
				if (_errors.ContainsKey(columnName)) {
					_errors.Remove(columnName);
				}

				switch (columnName) {
					case "Id":
						if (Id < 0) {
							result = Resources.ModuleStrings.channelValidateId2;
						}
						break;
				}
				// Only a non-empty message is stored, so the dictionary holds just the columns
				// that currently fail.
				if (!string.IsNullOrEmpty(result)) {
					_errors.Add(columnName, result);
				}
				// Every lookup re-raises IsValid and Error so bound controls refresh the overall
				// state.
				RaisePropertyChanged(() => IsValid);
				RaisePropertyChanged(() => Error);
				return result;
			}
		}

		#endregion

        /// <summary>
        /// Whether the switch is closed: the reverse of IsOpen.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool IsClosed
        {
            get { return !IsOpen; }
            set { IsOpen = !value; }
        }

        /// <summary>
        /// The switch's drawing angle in the designer; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int SwitchAlignment { get; set; }

        /// <summary>
        /// The switch's blink time; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int BlinkTime { get; set; }

	}
}
