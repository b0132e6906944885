/*
 * Wraps a Guid so it converts implicitly to and from System.Guid, parses text through the Guid
 * constructor, and writes itself as braced uppercase hex.
 */
using System;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	#region ST_Guid
	struct ST_Guid
	{
		#region Static Encode/Decode Methods

		public static ST_Guid Parse(String value)
		{
			// The Guid constructor throws on null or malformed text, and the implicit operator
			// below turns the result into ST_Guid.
			return new Guid(value);
		} 

		#endregion //Static Encode/Decode Methods

		#region Data

		readonly private Guid _value;

		#endregion //Data

		#region Constructor

		public ST_Guid(Guid value)
		{
			this._value = value;
		} 

		#endregion //Constructor

		#region ToString

		public override string ToString()
		{
			// The "B" format gives hyphenated hex digits inside braces, and the invariant-culture
			// upper-casing keeps the output the same under every culture.
			return this._value.ToString("B").ToUpper(CultureInfo.InvariantCulture);
		} 

		#endregion //ToString

		#region Cast Operators (Implicit)

		public static implicit operator ST_Guid(Guid value)
		{
			return new ST_Guid(value);
		}

		public static implicit operator Guid(ST_Guid value)
		{
			return value._value;
		} 

		#endregion //Cast Operators (Implicit)
	} 
	#endregion //ST_Guid
}
