namespace Infragistics.Controls.Maps {
	
	
	
	/// <summary>
	/// Lists the shape types for a shapefile.
	/// </summary>
	/// <remarks>
	/// For more information on shape types in a shapefile see http://shapelib.maptools.org/shapefile.html.
	/// </remarks>
	public enum ShapeType {
		
		
		
		/// <summary>
		/// No shapes have been loaded (zero length open arrays).
		/// </summary>
		None = 0, 
		
		/// <summary>
		/// 2D point with XY dimensions.
		/// </summary>
		Point = 1, 
		
		/// <summary>
		/// 2D line with XY dimensions.
		/// </summary>
		PolyLine = 3, 
		
		/// <summary>
		/// 2D polygon with XY dimensions.
		/// </summary>
		Polygon = 5, 
		
		/// <summary>
		/// 2D points with XY dimensions that are connected by a 2D line in the order in which they are drawn.
		/// </summary>
		PolyPoint = 8, 
		
		/// <summary>
		/// 3D point with XYZM dimensions.  A point with min and max Z extents.  An M coordinate can also be optionally stored with each point.
		/// </summary>
		PointZ = 11, 
		
		/// <summary>
		/// 3D line with XYZM dimensions.  A line with min and max Z extents.  An M coordinate can also be optionally stored with each point.
		/// </summary>
		PolyLineZ = 13, 
		
		/// <summary>
		/// 3D polygon with XYZM dimensions.  A polygon with min and max Z extents.  An M coordinate can also be optionally stored with each point.
		/// </summary>
		PolygonZ = 15, 
		
		/// <summary>
		/// 3D points with XYZM dimensions that are connected by 3D line in the order in which they are drawn.  Points with min and max Z extents.  An M coordinate can also be optionally stored with each point.
		/// </summary>
		PolyPointZ = 18, 
		
		/// <summary>
		/// Point with measurement values and XYM dimensions.  A point with an M coordinate embedded into each point.
		/// </summary>
		PointM = 21, 
		
		/// <summary>
		/// Line with measurement values with XYM dimensions.  A line with an M coordinate embedded into each point.
		/// </summary>
		PolyLineM = 23, 
		
		/// <summary>
		/// Polygon with measurement values with XYM dimensions.  A polygon with an M coordinate embedded into each point.
		/// </summary>
		PolygonM = 25, 
		
		/// <summary>
		/// Points with measurement values with XYM dimensions.  These points are connected by 2D lines in the order in which they are drawn and have an M coordinate embedded into each point.
		/// </summary>
		PolyPointM = 28, 
		
		/// <summary>
		/// Polygon with a triangular mesh interpreted as a triangle strip.
		/// </summary>
		PolyPatch = 31,
	}
}
