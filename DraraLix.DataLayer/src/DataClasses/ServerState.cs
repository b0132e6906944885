/*
 * Holds one logged server state record (id, hostname, log time and state text) as a data object
 * whose setters go through SetProperty from BaseDataClass, except LogDate, which assigns its field
 * directly. The indexer checks one column by name and returns its resource message, or null when
 * the column passes or is not checked.
 */
using System;

namespace DraraLix.DataLayer.DataClasses {
	public partial class ServerState : BaseDataClass {
		#region Id property

		private int _id;

		/// <summary>
		/// Ook gewoon de ID van het record
		/// </summary>
		public virtual int Id {
			get { return _id; }
			set { SetProperty(ref _id, value); }
		}

		#endregion

		#region Hostname property

		private string _hostname;

		public virtual string Hostname {
			get { return _hostname; }
			set { SetProperty(ref _hostname, value); }
		}

		#endregion

		#region LogDate property

		private DateTime _logDate;

		/// <summary>
		/// Tijdstip van de log
		/// </summary>
		public virtual DateTime LogDate {
			get { return _logDate; }
			set { _logDate = value; }
		}

		#endregion

		#region Toestand property

		private string _state;

		/// <summary>
		/// De toestand
		/// </summary>
		public virtual string State {
			get { return _state; }
			set { SetProperty(ref _state, value); }
		}

		#endregion

		#region ToString() method

		public override string ToString() {
			// Returns the raw state text, so this is null until State is set.
			return _state;
		}

		#endregion

		#region (Inherited from BaseDataClass)

		public override string this[string columnName] {
			get {
				string result = null;
				switch (columnName) {
					case "Id":
						if (Id < 0) {
							result = Resources.ModuleStrings.serverStateValidateId1;
						}
						break;
					case "Hostname":
						// Null and empty both fail, but whitespace passes: a hostname of " " gives
						// null.
						if (string.IsNullOrEmpty(Hostname)) {
							result = Resources.ModuleStrings.serverStateValidateHostname1;
						}
						break;
					case "State":
						if (string.IsNullOrEmpty(State)) {
							result = Resources.ModuleStrings.serverStateValidateState1;
						}
						break;
				}
				// Raised on every lookup, even for columns not checked here.
				RaisePropertyChanged(() => IsValid);
				return result;
			}
		}

		#endregion
	}
}
