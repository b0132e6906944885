/*
 * Dialog code that turns the user's choices into a Quartz job and trigger and schedules them. The
 * date calendars and time pickers feed FillStart and FillEnd, which keep _start and _end current.
 * The radio buttons and Expire check boxes only switch which settings panels and end fields are
 * visible. On OK, ValidateInput checks the name and recipients, and BuildTrigger picks a builder
 * from the selected tab or radio button. The job copied from the template then gets the new name,
 * the recipients and the date-difference flag before it is scheduled. The weekly, monthly and
 * yearly builders write their fields into the cron text boxes, and BuildCronTrigger reads those
 * same boxes back, so the boxes act as state shared between them.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using Microsoft.Practices.Prism.PubSubEvents;
using Quartz;
using DraraLix.Common;
using DraraLix.Common.Controls;
using DraraLix.Common.Events;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;


namespace DraraLix.Scheduling.Jobs.Views
{
	/// <summary>
	/// Interaction logic for Schedule.xaml
	/// </summary>
	public partial class Schedule
	{
		/// <summary>
		/// Receives an ErrorEvent when building or scheduling a trigger fails, so those failures
		/// are reported there instead of escaping the click handler.
		/// </summary>
		private readonly IEventAggregator _ag;
		/// <summary>
		/// Template job. btnOk_Click copies it through GetJobBuilder and replaces only its
		/// identity, so the job type and other settings come from here.
		/// </summary>
		private readonly IJobDetail _job;
		private readonly IScheduler _scheduler;
		/// <summary>
		/// Backs xceMonthItems. Only the ID is read, in BuildMonthlyTrigger, where IDs 1 to 4
		/// become a "#n" occurrence and ID 5 becomes "L".
		/// </summary>
		private readonly ObservableCollection<CheckableComboBoxItem> _monthItems = new ObservableCollection<CheckableComboBoxItem>();
		/// <summary>
		/// Backs xceMonthDays. The selected item's ID, 1 to 7, becomes the day-of-week number of
		/// the monthly cron expression.
		/// </summary>
		private readonly ObservableCollection<CheckableComboBoxItem> _monthDays = new ObservableCollection<CheckableComboBoxItem>();
		/// <summary>
		/// Start and end moments, each combining a calendar date with a picker time. The one-time,
		/// daily, weekly, monthly and yearly builders read _start. _end is read only when the
		/// matching Expire box is checked.
		/// </summary>
		private DateTime _start;
		private DateTime _end;


		public Schedule(IJobDetail job, IScheduler scheduler, IEventAggregator ag)
		{
			_job = job;
			_scheduler = scheduler;
			_ag = ag;
			InitializeComponent();
			FillComboBoxes();

			// These handlers are attached before the default times below are set, so any
			// TimeChanged raised by those assignments already reaches FillStart and FillEnd.
			tpStartTime.TimeChanged += tpStartTime_TimeChanged;
			tpEndTime.TimeChanged += tpEndTime_TimeChanged;

			// Defaults: the start is now and the end is one day later, both at the current hour
			// and minute. Seconds are left as the pickers hold them.
			xmcStartDate.SelectedDate = DateTime.Now;
			xmcEndDate.SelectedDate = DateTime.Now.AddDays(1);
			tpStartTime.SelectedHour = DateTime.Now.Hour;
			tpStartTime.SelectedMinute = DateTime.Now.Minute;
			tpEndTime.SelectedHour = DateTime.Now.Hour;
			tpEndTime.SelectedMinute = DateTime.Now.Minute;

			try
			{
				// Prefills the recipients with the address stored for this login, which
				// btnOk_Click saves after each successful scheduling. Any failure is swallowed,
				// and the box keeps its current text.
				txtRecipients.Text = Utilities.GetSchedulerMailAddress(UserManager.Instance.LoginName);
			}
			catch
			{
			}
		}

		private void xmcStartDate_SelectedDatesChanged(object sender, SelectedDatesChangedEventArgs e)
		{
			FillStart();
		}

		private void tpStartTime_TimeChanged(object sender, EventArgs e)
		{
			FillStart();
		}

		private void xmcEndDate_SelectedDatesChanged(object sender, SelectedDatesChangedEventArgs e)
		{
			FillEnd();
		}

		private void tpEndTime_TimeChanged(object sender, EventArgs e)
		{
			FillEnd();
		}

		private void RadioButton_Checked(object sender, RoutedEventArgs e)
		{
			var radioButton = (RadioButton)sender;

			if (radioButton == null) return;

			// Every panel is collapsed first and only the matching one is shown afterwards, so
			// switching frequency never leaves two panels visible. The null checks cover a Checked
			// event that arrives while the XAML is still loading, before later elements exist.
			if (brdOneTimeSettings != null) brdOneTimeSettings.Visibility = Visibility.Collapsed;
			if (brdDailySettings != null) brdDailySettings.Visibility = Visibility.Collapsed;
			if (brdWeeklySettings != null) brdWeeklySettings.Visibility = Visibility.Collapsed;
			if (brdMonthlySettings != null) brdMonthlySettings.Visibility = Visibility.Collapsed;
			if (brdYearlySettings != null) brdYearlySettings.Visibility = Visibility.Collapsed;

			var content = radioButton.Content.ToString();
			// Matches the button content including the underscore that marks the access key, so a
			// change to a label's text or access key needs the same change here. Once and Yearly
			// leave the end fields as they were.
			switch (content)
			{
				case "_Once":
					if (brdOneTimeSettings != null) brdOneTimeSettings.Visibility = Visibility.Visible;
					break;
				case "_Daily":
					if (brdDailySettings != null) brdDailySettings.Visibility = Visibility.Visible;
					// The end date and time are shown only when this frequency's Expire box is
					// checked. Hidden rather than Collapsed keeps their layout space.
					var dailyEndVisibility = chkDailyExpire.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
					lblEndDate.Visibility = dailyEndVisibility;
					xmcEndDate.Visibility = dailyEndVisibility;
					lblEndTime.Visibility = dailyEndVisibility;
					tpEndTime.Visibility = dailyEndVisibility;
					break;
				case "W_eekly":
					if (brdWeeklySettings != null) brdWeeklySettings.Visibility = Visibility.Visible;
					var weeklyEndVisibility = chkWeeklyExpire.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
					lblEndDate.Visibility = weeklyEndVisibility;
					xmcEndDate.Visibility = weeklyEndVisibility;
					lblEndTime.Visibility = weeklyEndVisibility;
					tpEndTime.Visibility = weeklyEndVisibility;
					break;
				case "Mont_hly":
					if (brdMonthlySettings != null) brdMonthlySettings.Visibility = Visibility.Visible;
					var monthlyEndVisibility = chkMonthlyExpire.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
					lblEndDate.Visibility = monthlyEndVisibility;
					xmcEndDate.Visibility = monthlyEndVisibility;
					lblEndTime.Visibility = monthlyEndVisibility;
					tpEndTime.Visibility = monthlyEndVisibility;
					break;
				case "_Yearly":
					if (brdYearlySettings != null) brdYearlySettings.Visibility = Visibility.Visible;
					break;
			}
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			if (!ValidateInput())
				return;
			// The template's builder keeps the job type while the identity becomes the trimmed
			// name in the shared job group. ValidateInput has already checked that name against
			// the stored job details.
			var c = _job.GetJobBuilder();
			var job = c.WithIdentity(txtJobname.Text.Trim(), GlobalConstants.JobGroupName).Build();
			var trigger = BuildTrigger(job);
			// A null trigger means either that BuildTrigger failed and already published the
			// error, or that no frequency was selected. In both cases the dialog stays open.
			if (trigger == null) return;
			// The recipients and the date-difference flag are added to the built job's data map
			// before ScheduleJob, so the job is scheduled with them.
			job.JobDataMap.Put(GlobalConstants.MailRecipients, txtRecipients.Text.Trim());
			job.JobDataMap.Put(GlobalConstants.UseDateDifference, chkUseDateDifference.IsChecked);
			try
			{
				_scheduler.ScheduleJob(job, trigger);
			}
			catch (Exception ex)
			{
				// A scheduling failure, for example a trigger that would never fire, is published.
				// The dialog then stays open without saving the address or the access right.
				_ag.GetEvent<ErrorEvent>().Publish(ex);
				return;
			}
			// The address is remembered, the access right created and the dialog closed with a
			// true result only after a successful schedule.
			Utilities.SaveSchedulerMailAddress(UserManager.Instance.LoginName, txtRecipients.Text.Trim());
			Utilities.CreateSchedulerAccessRight(UserManager.Instance.LoginName);
			DialogResult = true;
		}

		/// <summary>
		/// Shows the end date and time fields when the sending box is checked and hides them when
		/// it is not. Null checks guard against the event firing during loading, before those
		/// fields exist.
		/// </summary>
		private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
		{
			var checkbox = sender as CheckBox;
			if (checkbox == null) return;

			if (lblEndDate != null)
				lblEndDate.Visibility = checkbox.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
			if (xmcEndDate != null)
				xmcEndDate.Visibility = checkbox.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
			if (lblEndTime != null)
				lblEndTime.Visibility = checkbox.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
			if (tpEndTime != null)
				tpEndTime.Visibility = checkbox.IsChecked == true ? Visibility.Visible : Visibility.Hidden;

		}

		/// <summary>
		/// Called once from the constructor. The collections are never cleared, so a second call
		/// would append duplicate items.
		/// </summary>
		private void FillComboBoxes()
		{
			//Fill the first combobox.
			_monthItems.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_JanLabel, ID = 1, IsChecked = false});
			_monthItems.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_FebLabel, ID = 2, IsChecked = false});
			_monthItems.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_MarLabel, ID = 3, IsChecked = false});
			_monthItems.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_AprLabel, ID = 4, IsChecked = false});
			_monthItems.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_MayLabel, ID = 5, IsChecked = false});
			xceMonthItems.ItemsSource = _monthItems;

			//Fill the second combobox.
			_monthDays.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_FirstLabel, ID = 1, IsChecked = false});
			_monthDays.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_SecondLabel, ID = 2, IsChecked = false});
			_monthDays.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_ThirdLabel, ID = 3, IsChecked = false});
			_monthDays.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_FourthLabel, ID = 4, IsChecked = false});
			_monthDays.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_FifthLabel, ID = 5, IsChecked = false});
			_monthDays.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_SixthLabel, ID = 6, IsChecked = false});
			_monthDays.Add(new CheckableComboBoxItem {DisplayText = DraraLix.Resources.Language.Resources.Common_SeventhLabel, ID = 7, IsChecked = false});
			xceMonthDays.ItemsSource = _monthDays;
		}

		/// <summary>
		/// Builds _start from the calendar's date part and the picker's hour, minute and second.
		/// For example, a selected day with the picker at 14:30:05 gives that day at 14:30:05. With
		/// no date selected, _start keeps its last value.
		/// </summary>
		private void FillStart()
		{
			if (xmcStartDate.SelectedDate.HasValue)
			{
				var start = xmcStartDate.SelectedDate.Value;
				var stTime = tpStartTime.SelectedHour;
				_start = new DateTime(start.Year, start.Month, start.Day, stTime, tpStartTime.SelectedMinute, tpStartTime.SelectedSecond);
			}
		}

		/// <summary>
		/// Works the same way as FillStart, but for _end. It is refreshed on every change even
		/// while the end fields are hidden, and only the builders decide whether to use it.
		/// </summary>
		private void FillEnd()
		{
			if (xmcEndDate.SelectedDate.HasValue)
			{
				var end = xmcEndDate.SelectedDate.Value;
				var edTime = tpEndTime.SelectedHour;
				_end = new DateTime(end.Year, end.Month, end.Day, edTime, tpEndTime.SelectedMinute, tpEndTime.SelectedSecond);
			}
		}

		/// <summary>
		/// Shows the first problem found and returns false. The checks run in order: the name is
		/// not blank, the name is not already in Sched_Job_Details, and the recipients are valid.
		/// Any exception, such as a failed database query, is also shown as a message and returns
		/// false.
		/// </summary>
		private bool ValidateInput()
		{
			try
			{
				if (string.IsNullOrEmpty(txtJobname.Text.Trim()))
				{
					var msgResult = DraraLix.Common.Controls.CustomMessageBox.Show(DraraLix.Scheduling.Jobs.Resources.Language.Resources.AtleastOneCharForDailyJobNameError, DraraLix.Resources.Language.Resources.Common_Error,
						MessageBoxButton.OK, MessageBoxImage.Error);
					return false;
				}

				//unique name
				using (var context = Utilities.CreateContext())
				{
					var name = txtJobname.Text.Trim();
					// Compares against Job_Name only, so a name used in any group counts as taken.
					var found = context.Sched_Job_Details.FirstOrDefault(u => u.Job_Name == name);
					if (found != null)
					{
						DraraLix.Common.Controls.CustomMessageBox.Show(DraraLix.Scheduling.Jobs.Resources.Language.Resources.JobExistsError, DraraLix.Resources.Language.Resources.Common_Error,
							MessageBoxButton.OK, MessageBoxImage.Error);
						return false;
					}
				}

				//validate the recipients:
				{
					// When the text contains a semicolon, each piece is trimmed and checked on its
					// own, so two addresses joined by "; " pass only if both do. A trailing
					// semicolon adds an empty piece, which is checked too. Without a semicolon,
					// the whole trimmed text is checked as one address.
					if (txtRecipients.Text.Contains(";"))
					{
						var recipients = txtRecipients.Text.Split(';');
						if (recipients.Any(recipient => !Utilities.IsEmailValid(recipient.Trim())))
						{
							DraraLix.Common.Controls.CustomMessageBox.Show(DraraLix.Scheduling.Jobs.Resources.Language.Resources.EmailAddressValidationMessage, DraraLix.Resources.Language.Resources.Common_Error,
								MessageBoxButton.OK, MessageBoxImage.Error);
							return false;
						}
					}

					else if (!Utilities.IsEmailValid(txtRecipients.Text.Trim()))
					{
						DraraLix.Common.Controls.CustomMessageBox.Show(DraraLix.Scheduling.Jobs.Resources.Language.Resources.EmailAddressValidationMessage, DraraLix.Resources.Language.Resources.Common_Error,
							MessageBoxButton.OK, MessageBoxImage.Error);
						return false;
					}
				}

				return true;
			}
			catch (Exception exc)
			{
				DraraLix.Common.Controls.CustomMessageBox.Show(exc.Message, DraraLix.Resources.Language.Resources.Common_Error,
					MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
		}

		/// <summary>
		/// The cron tab takes precedence over the radio buttons; otherwise the first checked
		/// frequency, in the order below, is used. Exceptions such as a malformed cron expression
		/// are published and turned into null. Null is also returned when no frequency is checked.
		/// </summary>
		private ITrigger BuildTrigger(IJobDetail job)
		{
			try
			{
				if (tabCronTrigger.IsSelected)
				{
					// The cron tab uses the expression exactly as typed, starting from today's
					// midnight and with no end.
					var trigger = BuildCronTrigger(job, CalendarManager.Instance.ConvertToDateTimeOffset(DateTime.Today), null);
					return trigger;
				}
				if (rbOneTime.IsChecked == true) return BuildOneTimeTrigger(job);
				if (rbDaily.IsChecked == true) return BuildDailyTrigger(job);
				if (rbWeekly.IsChecked == true) return BuildWeeklyTrigger(job);
				if (rbMonthly.IsChecked == true) return BuildMonthlyTrigger(job);
				if (rbYearly.IsChecked == true) return BuildYearlyTrigger(job);
			}
			catch (Exception ex)
			{
				_ag.GetEvent<ErrorEvent>().Publish(ex);
			}
			return null;
		}

		/// <summary>
		/// With no schedule set, Quartz builds a simple trigger that fires once at _start.
		/// DateBuilder.DateOf takes hour, minute and second before day, month and year. The GUID in
		/// the name keeps trigger keys unique within the group.
		/// </summary>
		private ITrigger BuildOneTimeTrigger(IJobDetail job)
		{
			ITrigger trigger;

			trigger = TriggerBuilder.Create()
				.WithIdentity(string.Format("OneTimeTrigger_{0}", Guid.NewGuid()), GlobalConstants.JobGroupName)
				.StartAt(DateBuilder.DateOf(_start.Hour, _start.Minute, _start.Second, _start.Day, _start.Month, _start.Year))
				.ForJob(job.Key)
				.Build();
			return trigger;
		}

		private ITrigger BuildDailyTrigger(IJobDetail job)
		{
			ITrigger trigger;
			var interval = 0;
			// Text that is not an integer falls back to an interval of 1, while any integer,
			// including 0 or a negative number, passes through unchanged. For example, "3" with a
			// start at 08:00 fires at 08:00 every third day from the start date.
			if (!int.TryParse(txtDailyDays.Text, out interval))
				interval = 1;
			var expiry = chkDailyExpire.IsChecked;
			// The two branches differ only in EndAt, which is added when the Expire box is
			// checked.
			if (expiry == true)
			{
				trigger = TriggerBuilder.Create()
					.WithIdentity(string.Format("DailyTrigger_{0}", Guid.NewGuid()), GlobalConstants.JobGroupName)
					.StartAt(DateBuilder.DateOf(_start.Hour, _start.Minute, _start.Second, _start.Day, _start.Month, _start.Year))
					.WithSchedule(CalendarIntervalScheduleBuilder.Create().WithIntervalInDays(interval))
					.EndAt(DateBuilder.DateOf(_end.Hour, _end.Minute, _end.Second, _end.Day, _end.Month, _end.Year))
					.ForJob(job.Key)
					.Build();
			}
			else
			{
				trigger = TriggerBuilder.Create()
					.WithIdentity(string.Format("DailyTrigger_{0}", Guid.NewGuid()), GlobalConstants.JobGroupName)
					.StartAt(DateBuilder.DateOf(_start.Hour, _start.Minute, _start.Second, _start.Day, _start.Month, _start.Year))
					.WithSchedule(CalendarIntervalScheduleBuilder.Create().WithIntervalInDays(interval))
					.ForJob(job.Key)
					.Build();
			}

			return trigger;
		}

		private ITrigger BuildWeeklyTrigger(IJobDetail job)
		{
			// Rewrites the cron boxes from _start and the day check boxes, then hands them to
			// BuildCronTrigger. For example, a start at 09:15:00 with Monday and Friday checked
			// gives "0 15 9 ? * MON,FRI" followed by the year box.
			txtSeconds.Text = _start.Second.ToString(CalendarManager.Instance.CurrentCulture);
			txtMinutes.Text = _start.Minute.ToString(CalendarManager.Instance.CurrentCulture);
			txtHours.Text = _start.Hour.ToString(CalendarManager.Instance.CurrentCulture);
			// Day of month is "?" because the days go into the day-of-week field, and Quartz needs
			// one of the two fields to be "?".
			txtDayOfMonth.Text = "?";
			txtMonth.Text = "*";
			// Days are appended in Monday-to-Sunday order, with a comma before each day after the
			// first.
			txtDayOfWeek.Text = "";
			if (chkMonday.IsChecked == true)
			{
				txtDayOfWeek.Text = "MON";
			}
			if (chkTuesday.IsChecked == true)
			{
				txtDayOfWeek.Text = txtDayOfWeek.Text == "" ? "TUE" : txtDayOfWeek.Text + ",TUE";
			}
			if (chkWednesday.IsChecked == true)
			{
				txtDayOfWeek.Text = txtDayOfWeek.Text == "" ? "WED" : txtDayOfWeek.Text + ",WED";
			}
			if (chkThursday.IsChecked == true)
			{
				txtDayOfWeek.Text = txtDayOfWeek.Text == "" ? "THU" : txtDayOfWeek.Text + ",THU";
			}
			if (chkFriday.IsChecked == true)
			{
				txtDayOfWeek.Text = txtDayOfWeek.Text == "" ? "FRI" : txtDayOfWeek.Text + ",FRI";
			}
			if (chkSaturday.IsChecked == true)
			{
				txtDayOfWeek.Text = txtDayOfWeek.Text == "" ? "SAT" : txtDayOfWeek.Text + ",SAT";
			}
			if (chkSunday.IsChecked == true)
			{
				txtDayOfWeek.Text = txtDayOfWeek.Text == "" ? "SUN" : txtDayOfWeek.Text + ",SUN";
			}


			// The year box is not written by this method, so the year field is whatever that box
			// holds. With Expire checked the trigger stops at _end; otherwise it has no end.
			if (chkWeeklyExpire.IsChecked == true)
				return BuildCronTrigger(job, CalendarManager.Instance.ConvertToDateTimeOffset(_start),
					CalendarManager.Instance.ConvertToDateTimeOffset(_end));
			return BuildCronTrigger(job, CalendarManager.Instance.ConvertToDateTimeOffset(_start), null);
		}

		/// <summary>
		/// Builds a cron expression that fires on a chosen weekday occurrence in the chosen months,
		/// at _start's time. For example, a start at 06:00:00 with all months, day item 2 and
		/// occurrence item 3 gives "0 0 6 ? * 2#3 *". In Quartz numbering, where 1 is Sunday, that
		/// is the third Monday.
		/// </summary>
		private ITrigger BuildMonthlyTrigger(IJobDetail job)
		{
			txtSeconds.Text = _start.Second.ToString(CalendarManager.Instance.CurrentCulture);
			txtMinutes.Text = _start.Minute.ToString(CalendarManager.Instance.CurrentCulture);
			txtHours.Text = _start.Hour.ToString(CalendarManager.Instance.CurrentCulture);
			txtDayOfMonth.Text = "?";
			// All twelve months collapse to "*". Any other set is listed in calendar order, so
			// January and June give "JAN,JUN".
			if (chkJanuary.IsChecked == true && chkFebruary.IsChecked == true && chkMarch.IsChecked == true && chkApril.IsChecked == true &&
				chkMay.IsChecked == true && chkJune.IsChecked == true && chkJuly.IsChecked == true && chkAugust.IsChecked == true &&
				chkSeptember.IsChecked == true && chkOctober.IsChecked == true && chkNovember.IsChecked == true && chkDecember.IsChecked == true)
			{
				txtMonth.Text = "*";
			}
			else
			{
				txtMonth.Text = "";
				if (chkJanuary.IsChecked == true)
				{
					txtMonth.Text = "JAN";
				}
				if (chkFebruary.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "FEB" : txtMonth.Text + ",FEB";
				}
				if (chkMarch.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "MAR" : txtMonth.Text + ",MAR";
				}
				if (chkApril.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "APR" : txtMonth.Text + ",APR";
				}
				if (chkMay.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "MAY" : txtMonth.Text + ",MAY";
				}
				if (chkJune.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "JUN" : txtMonth.Text + ",JUN";
				}
				if (chkJuly.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "JUL" : txtMonth.Text + ",JUL";
				}
				if (chkAugust.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "AUG" : txtMonth.Text + ",AUG";
				}
				if (chkSeptember.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "SEP" : txtMonth.Text + ",SEP";
				}
				if (chkOctober.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "OCT" : txtMonth.Text + ",OCT";
				}
				if (chkNovember.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "NOV" : txtMonth.Text + ",NOV";
				}
				if (chkDecember.IsChecked == true)
				{
					txtMonth.Text = txtMonth.Text == "" ? "DEC" : txtMonth.Text + ",DEC";
				}
			}

			txtDayOfWeek.Text = "";
			// The day item's ID is the weekday number. The occurrence item then appends "#n" for
			// IDs 1 to 4, or "L" (the last one in the month) for ID 5, so day 6 with occurrence 5
			// gives "6L".
			var dayOfMonth = xceMonthDays.SelectedValue as CheckableComboBoxItem;
			if (dayOfMonth != null)
				txtDayOfWeek.Text = dayOfMonth.ID.ToString();

			var monthDayOfWeek = xceMonthItems.SelectedValue as CheckableComboBoxItem;
			if (monthDayOfWeek != null)
			{
				if (monthDayOfWeek.ID < 5)
					txtDayOfWeek.Text = txtDayOfWeek.Text + "#" + monthDayOfWeek.ID;
				else
					txtDayOfWeek.Text = txtDayOfWeek.Text + "L";
			}

			// Unlike in the weekly builder, the year box is set here, so text left in it from the
			// cron tab is not used.
			txtYear.Text = "*";

			if (chkMonthlyExpire.IsChecked == true)
				return BuildCronTrigger(job, CalendarManager.Instance.ConvertToDateTimeOffset(_start),
					CalendarManager.Instance.ConvertToDateTimeOffset(_end));
			return BuildCronTrigger(job, CalendarManager.Instance.ConvertToDateTimeOffset(_start), null);
		}

		private ITrigger BuildYearlyTrigger(IJobDetail job)
		{
			// Yearly runs fire every year on the start's day and month at the start time. The
			// yearly settings have no Expire box, so the trigger has no end.
			txtSeconds.Text = _start.Second.ToString(CalendarManager.Instance.CurrentCulture);
			txtMinutes.Text = _start.Minute.ToString(CalendarManager.Instance.CurrentCulture);
			txtHours.Text = _start.Hour.ToString(CalendarManager.Instance.CurrentCulture);
			// Day of month and month come from _start as numbers, and day of week is "?". A start
			// at 14:30:05 on day d of month m therefore yields "5 30 14 d m ? *".
			txtDayOfMonth.Text = _start.Day.ToString(CalendarManager.Instance.CurrentCulture);
			txtMonth.Text = _start.Month.ToString(CalendarManager.Instance.CurrentCulture);
			txtDayOfWeek.Text = "?";
			txtYear.Text = "*";
			return BuildCronTrigger(job, CalendarManager.Instance.ConvertToDateTimeOffset(_start), null);
		}

		/// <summary>
		/// Joins the seven cron boxes with spaces, and Trim drops the trailing space an empty year
		/// box leaves. EndAt with null gives a trigger with no end. The first fire is the first
		/// cron match at or after startDateTime.
		/// </summary>
		private ITrigger BuildCronTrigger(IJobDetail job, DateTimeOffset startDateTime, DateTimeOffset? endDateTime)
		{
			var cronString = string.Format("{0} {1} {2} {3} {4} {5} {6}", txtSeconds.Text, txtMinutes.Text, txtHours.Text, txtDayOfMonth.Text, txtMonth.Text, txtDayOfWeek.Text, txtYear.Text);
			cronString = cronString.Trim();

			var trigger = TriggerBuilder.Create()
				.WithIdentity(string.Format("MyCronTrigger_{0}", Guid.NewGuid()), GlobalConstants.JobGroupName)
				.StartAt(startDateTime)
				.WithCronSchedule(cronString)
				.EndAt(endDateTime)
				.ForJob(job.Key)
				.Build();
			return trigger;
		}

		private void XceMonthItems_OnDropDownClosed(object sender, EventArgs e)
		{
		}
	}
}
