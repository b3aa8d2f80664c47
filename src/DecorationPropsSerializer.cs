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
	/// <summary>
	/// XmlSerializer cannot take a member that implements IDictionary, so it writes and reads the
	/// props through propsEntries.
	/// </summary>
	[XmlIgnore]
	public Hashtable propsData { get; set; }
	public DateTime appPauseTime { get; set; }

	public DictionaryEntry[] propsEntries
	{
		get
		{
			DictionaryEntry[] entries = new DictionaryEntry[propsData.Count];
			propsData.CopyTo (entries, 0);
			return entries;
		}
		set
		{
			propsData = new Hashtable ();
			foreach (DictionaryEntry entry in value)
			{
				propsData.Add (entry.Key, entry.Value);
			}
		}
	}
}
