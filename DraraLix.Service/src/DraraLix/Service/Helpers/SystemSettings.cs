/*
 * Holds the service's global settings as name/value strings in one static dictionary shared by
 * every caller for the life of the process. AddSystemParameter fills it, and each property reads
 * one key and converts it to the needed type. ControllerInterval, MaxPending and
 * VirtualChannelValuesNotOlderThanMinutes add their own key the first time they are read, after a
 * successful database command. Every accessor logs any exception and rethrows it, so callers still
 * see the original error.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Service.Helpers
{
	/// <summary>
	/// Used to store some global settings.
	/// </summary>
	internal sealed class SystemSettings
	{
		#region Constructors
		// Constructor
		public SystemSettings()
		{ }
		#endregion

		#region Private members
		// System parameters
		private readonly static Dictionary<string, string> sysParams = new Dictionary<string, string>();
		#endregion

		#region Email-specific properties
		/// <summary>
		/// Returns the email "From" address.
		/// </summary>
		public static string EmailFromAddress
		{
			get
			{
				try
				{
					// The value comes back as stored. If the lookup yields null, the caller gets
					// null and no exception is raised.
					return sysParams.GetValueOrDefault("EmailFromAddress");
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					// A bare throw keeps the original stack trace after logging, so the caller
					// still has to handle the failure.
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the email address to which notifications should be sent.
		/// </summary>
		public static string EmailToAddress
		{
			get
			{
				try
				{
					return sysParams.GetValueOrDefault("EmailToAddress");
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the smtp server.
		/// </summary>
		public static string SmtpServer
		{
			get
			{
				try
				{
					return sysParams.GetValueOrDefault("SmtpServer");
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the smtp port.
		/// </summary>
		public static int SmtpPort
		{
			get
			{
				try
				{
					// A stored "25" gives 25. A null lookup result converts to 0, and non-numeric
					// text throws a FormatException, which is logged and rethrown.
					return Convert.ToInt32(sysParams.GetValueOrDefault("SmtpPort"));
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the smtp user.
		/// </summary>
		public static string SmtpUser
		{
			get
			{
				try
				{
					return sysParams.GetValueOrDefault("SmtpUser");
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the smtp password.
		/// </summary>
		public static string SmtpPassword
		{
			get
			{
				try
				{
					return sysParams.GetValueOrDefault("SmtpPassword");
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the log threshold.
		/// </summary>
		public static LogLevel LogLevel
		{
			get
			{
				try
				{
					// The integer is cast to LogLevel with no range check, so a number that
					// matches no enum member still gets through as a LogLevel value.
					return (LogLevel)Convert.ToInt32(sysParams.GetValueOrDefault("LogLevel"));
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the mail threshold.
		/// </summary>
		public static LogLevel MailLevel
		{
			get
			{
				try
				{
					return (LogLevel)Convert.ToInt32(sysParams.GetValueOrDefault("MailLevel"));
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}
		#endregion

		#region Misc
		/// <summary>
		/// Returns the controller interval.
		/// </summary>
		public static int ControllerInterval
		{
			get
			{
				DraraLixDbContext dataContext = null;
				int rowsAffected = 0;
				try
				{
					// The database command runs only while the key is missing. Once it is cached,
					// later reads skip the database entirely.
					if (!sysParams.ContainsKey("ControllerInterval"))
					{
						using (dataContext = Helper.GetDataContext())
						{
							// The stored procedure gets the setting name plus the literal
							// arguments '00' and '300' exactly as written here.
							rowsAffected = dataContext.Database.ExecuteSqlCommand("ExecuteEveryInterval @Param0, '00', '300'", new SqlParameter("@Param0", "ControllerInterval"));

							// Only a positive row count caches "300": a count of 1 adds it, so
							// this read returns 300. With zero or a negative count nothing is
							// added, and the next read runs the command again.
							if (rowsAffected > 0)
							{
								sysParams.Add("ControllerInterval", "300");
							}
						}
					}

					// If nothing was cached above and the key is still absent, a null lookup
					// result makes this return 0.
					return Convert.ToInt32(sysParams.GetValueOrDefault("ControllerInterval"));
				}
				catch (Exception e)
				{
					// The context and row count are logged to show how far the lazy setup got
					// before the failure.
					Logger.Logger.Error(e, dataContext, rowsAffected);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the restart interval.
		/// </summary>
		public static int RestartInterval
		{
			get
			{
				try
				{
					return Convert.ToInt32(sysParams.GetValueOrDefault("RestartInterval"));
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the raise to fatal warning interval.
		/// </summary>
		public static int RaiseToFatalThreshold
		{
			get
			{
				try
				{
					return Convert.ToInt32(sysParams.GetValueOrDefault("RaiseToFatalThreshold"));
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns or sets the auto recovery flag.
		/// </summary>
		public static bool DoAutoRecovery
		{
			get
			{
				try
				{
					// The ?. guards Trim against a null lookup result, and Convert.ToBoolean then
					// gives false. Text such as " true " is trimmed and parsed without regard to
					// case.
					return Convert.ToBoolean(sysParams.GetValueOrDefault("DoAutoRecovery")?.Trim());
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
			set
			{
				try
				{
					// Convert.ToString turns the bool into "True" or "False", which the getter
					// parses back.
					sysParams.SetValue("DoAutoRecovery", Convert.ToString(value));
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e, value);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the recover interval.
		/// </summary>
		public static int RecoverInterval
		{
			get
			{
				try
				{
					return Convert.ToInt32(sysParams.GetValueOrDefault("RecoverInterval"));
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the max pending threshold.
		/// </summary>
		public static int MaxPending
		{
			get
			{
				DraraLixDbContext dataContext = null;
				int rowsAffected = 0;
				try
				{
					if (!sysParams.ContainsKey("MaxPending"))
					{
						using (dataContext = Helper.GetDataContext())
						{
							// Same lazy pattern as ControllerInterval: a positive row count caches
							// "150", so the property then returns 150.
							rowsAffected = dataContext.Database.ExecuteSqlCommand("ExecuteEveryInterval @Param0, '00', '150'", new SqlParameter("@Param0", "MaxPending"));

							if (rowsAffected > 0)
							{
								sysParams.Add("MaxPending", "150");
							}
						}
					}

					return Convert.ToInt32(sysParams.GetValueOrDefault("MaxPending"));
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e, dataContext, rowsAffected);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the minutes.
		/// </summary>
		public static int VirtualChannelValuesNotOlderThanMinutes
		{
			get
			{
				DraraLixDbContext dataContext = null;
				int rowsAffected = 0;
				try
				{
					if (!sysParams.ContainsKey("VirtualChannelValuesNotOlderThanMinutes"))
					{
						using (dataContext = Helper.GetDataContext())
						{
							// This runs a different procedure, with the name and '00:15:00'. On
							// success the cached value is "5", not the time text passed here.
							rowsAffected = dataContext.Database.ExecuteSqlCommand("ExecuteEachDay @Param0, '00:15:00'", new SqlParameter("@Param0", "VirtualChannelValuesNotOlderThanMinutes"));

							if (rowsAffected > 0)
							{
								// After this add, the property returns 5 on this read and on every
								// later one.
								sysParams.Add("VirtualChannelValuesNotOlderThanMinutes", "5");
							}
						}
					}

					return Convert.ToInt32(sysParams.GetValueOrDefault("VirtualChannelValuesNotOlderThanMinutes"));
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e, dataContext, rowsAffected);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the UTC vs Local Time flag.
		/// </summary>
		public static bool UseUtcTime
		{
			get
			{
				try
				{
					// A missing key returns false without touching the value, so Trim runs only on
					// a key that exists.
					if (sysParams.ContainsKey("UseUtcTime"))
					{
						return Convert.ToBoolean(sysParams.GetValueOrDefault("UseUtcTime").Trim());
					}
					else
						return false;
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns or sets the synchronize reading with clock flag.
		/// </summary>
		public static bool SynchronizeReadingWithClock
		{
			get
			{
				try
				{
					if (sysParams.ContainsKey("SynchronizeReadingWithClock"))
					{
						return Convert.ToBoolean(sysParams.GetValueOrDefault("SynchronizeReadingWithClock").Trim());
					}
					else
						return false;
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e);
					throw;
				}
			}
			set
			{
				try
				{
					// Stored as "True" or "False", the same text form that the getter trims and
					// parses.
					sysParams.SetValue("SynchronizeReadingWithClock", Convert.ToString(value));
				}
				catch (Exception e)
				{
					Logger.Logger.Error(e, value);
					throw;
				}
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Adds a system parameter.
		/// </summary>
		/// <param name="psParam">System parameter name.</param>
		/// <param name="psValue">Value of system parameter.</param>
		public static void AddSystemParameter(string psParam, string psValue)
		{
			try
			{
				// Dictionary.Add throws for a duplicate or null name. So once a lazy property has
				// cached its key, adding that same name here fails, and the error is logged and
				// rethrown.
				sysParams.Add(psParam, psValue);
			}
			catch (Exception e)
			{
				Logger.Logger.Error(e, psParam, psValue);
				throw;
			}
		}
		#endregion
	}
}
