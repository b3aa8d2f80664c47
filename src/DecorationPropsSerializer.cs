using System;
using System.Collections;
using System.Xml.Serialization;

/// <summary>
/// Holds decoration props together with the moment they were captured, so the pair can be written
/// through XmlSerializer.
/// </summary>
public class DecorationPropsSerializer
{

	/// <summary>
	/// The parameterless constructor is required by XmlSerializer to create an instance when
	/// reading.
	/// </summary>
	public DecorationPropsSerializer ()
	{
	}

	public DecorationPropsSerializer (Hashtable props)
	{
		propsData = props;
		appPauseTime = System.DateTime.Now;
	}
	public Hashtable propsData { get; set; }
	public DateTime appPauseTime { get; set; }
}
