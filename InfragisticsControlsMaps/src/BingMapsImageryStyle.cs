namespace Infragistics.Controls.Maps {
	
	
	
	/// <summary>
	/// Lists the available image styles for Bing Maps.
	/// </summary>
	/// <remarks>
	/// For more information on the Bing Maps image styles, 
	/// see http://www.microsoft.com/maps/choose-your-bing-maps-API.aspx.
	/// </remarks>
	public enum BingMapsImageryStyle {
		
		
		
		/// <summary>
		/// Aerial imagery.
		/// </summary>
		Aerial = 0, 
		
		/// <summary>
		/// Aerial imagery containing road labels.
		/// </summary>
		AerialWithLabels = 1, 
		
		/// <summary>
		/// Bing Maps road imagery, including terrain imagery (triangulated shaded relief).
		/// </summary>
		Road = 2,
	}
}
