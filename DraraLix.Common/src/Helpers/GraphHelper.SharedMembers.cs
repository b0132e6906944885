using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using Microsoft.Practices.Prism.PubSubEvents;
using Xceed.Wpf.Toolkit;

namespace DraraLix.Common.Helpers
{
	/// <summary>
	/// The names, files and legend parts the graph builders share.
	/// </summary>
	public static partial class GraphHelper
	{
		private const string GraphHelperInitializeMissing = "GraphHelper.GraphHelperInitialize must be called before the graph helper is used.";

		// Axis names: the visible numeric X axis of a scatter graph, the hidden one of the preview
		// graph, the hidden numeric X axis of the comment series, and the prefixes the category X axes
		// (one per series index) and the Y axes (one per unit) are named with.
		private const string NumericXName = "NumericXAxis";
		private const string NumericXXName = "NumericXXAxis";
		private const string NumericYName = "NumericYAxis";
		private const string YAxisNameStart = "DateTimeXAxis";
		private const string YAxisEndName = "NumericYAxis";

		/// <summary>
		/// The file the scaled chart bitmap is written to.
		/// </summary>
		private static readonly string TempPictureFile = Path.Combine(Path.GetTempPath(), "DraraLixGraph.png");

		/// <summary>
		/// The default series colour box of a legend item.
		/// </summary>
		private static Label GetLegendLabel()
		{
			return new Label { Width = 16, Height = 16 };
		}

		/// <summary>
		/// The colour picker of a legend item.
		/// </summary>
		private static ColorPicker GetLegendColorPicker()
		{
			return new ColorPicker { Width = 70 };
		}

		/// <summary>
		/// The colour's name, used to name the series and legend controls of that colour.
		/// </summary>
		public static string GetColorName(this System.Drawing.Color color)
		{
			return color.Name;
		}
	}

	/// <summary>
	/// Thrown when a helper is used before the reference it needs was handed to it.
	/// </summary>
	public class ReferenceErrorException : Exception
	{
		public ReferenceErrorException(string message) : base(message)
		{
		}
	}

	public static class EventAggregatorExtensions
	{
		/// <summary>
		/// Shows the error to the user through the shell's error message.
		/// </summary>
		public static void PublicError(this IEventAggregator ag, string title, Exception ex)
		{
			MessageSender.SendException(ag, title, ex);
		}

		/// <summary>
		/// The exception with its inner exceptions and stack, as one text for the trace.
		/// </summary>
		public static string TraceException(this Exception ex)
		{
			return ex.ToString();
		}
	}
}

namespace App
{
	/// <summary>
	/// Support messages of the application: written to the trace.
	/// </summary>
	internal static class AppSupportMessage
	{
		internal static void Publish(string message)
		{
			Trace.TraceError(message);
		}
	}
}
