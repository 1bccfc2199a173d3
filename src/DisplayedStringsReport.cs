/*
 * Holds one captured screen report for the test harness: the screen name, an optional snapshot
 * image, a capture time, a language, and the displayed string items with their tag values. The
 * constructor fixes all of these, and they are read through properties with private setters.
 * ToXmlElement serialises them into one element of an XmlWriter stream. Two static helpers serve
 * callers that save reports: BuildSnapshotName makes time-stamped names with a per-second counter,
 * and GetReportFolder creates one output folder and then keeps returning it.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Drawing;

using Brimeto.SCS900.Framework.Settings;
using Brimeto.SCS900.Framework.Utilities;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.TestHarness.Reporting;
using Brimeto.Notelib;

internal class DisplayedStringsReport : ITestDisplayedStringsReport, IDisposable
{
	private Image m_Image;
	private string m_ReportName;
	private DateTime m_Time;
	private ITestLanguage m_Language;
	private ITestDisplayedStringItem[] m_Items;
	private string[] m_ItemValues;

	private static string sm_OutputFolder;

	/// <summary>
	/// This is static state for BuildSnapshotName: the time of the previous call and the counter
	/// within that second, shared by all callers.
	/// </summary>
	public static DateTime lastSnapshotTime = DateTime.MinValue;
	public static int snapshotCount = 0;

	#region Properties

	public Image Snapshot
	{
		get { return m_Image; }
		private set { m_Image = value; }
	}

	public string ReportName
	{
		get { return m_ReportName; }
		private set { m_ReportName = value; }
	}

	public DateTime Time
	{
		get { return m_Time; }
		private set { m_Time = value; }
	}

	public ITestLanguage Language
	{
		get { return m_Language; }
		private set { m_Language = value; }
	}

	public ITestDisplayedStringItem[] Items
	{
		get { return m_Items; }
		private set { m_Items = value; }
	}

	public string[] ItemValues
	{
		get { return m_ItemValues; }
		private set { m_ItemValues = value; }
	}

	private static string OutputFolder
	{
		get { return sm_OutputFolder; }
		set { sm_OutputFolder = value; }
	}

	#endregion

	public DisplayedStringsReport( String screenName, NLSmartBitmap image, DateTime time, ITestLanguage language, ITestDisplayedStringItem[] items, String[] tags )
	{
		this.ReportName = screenName;
		// A null bitmap leaves Snapshot null, and ToXmlElement then writes no snapshot element.
		this.Snapshot = (image != null) ? image.InternalImage : null;
		this.Language = language;
		this.Items = items;
		this.Time = time;
		this.ItemValues = tags;
	}

	~DisplayedStringsReport()
	{
		Dispose( false );
	}

	public void Dispose()
	{
		Dispose( true );
		GC.SuppressFinalize( this );
	}

	protected virtual void Dispose( bool isDisposing )
	{
	}

	#region Reporting Interface

	/// <summary>
	/// Builds a quasi-unique name from the current time and a counter for names built close together.
	/// </summary>
	/// <returns>The time stamp followed by the counter.</returns>
	public static String BuildSnapshotName()
	{
		DateTime now = DateTime.Now;

		// Only the day of year and the seconds field are compared. For example, calls at
		// 14:30:05.1 and 14:30:05.9 give counts 0 and then 1, and a call at 14:30:06 resets the
		// count to 0.
		if ( now.DayOfYear != lastSnapshotTime.DayOfYear || now.TimeOfDay.Seconds != lastSnapshotTime.TimeOfDay.Seconds )
		{
			snapshotCount = 0;
		}
		else
		{
			snapshotCount++;
		}

		lastSnapshotTime = now;

		// The counter is padded to four digits, so a count of 7 adds "_0007" after the
		// yyMMdd_HHmmss stamp.
		return String.Format( "{0}_{1:0000}", now.ToString( "yyMMdd_HHmmss" ), snapshotCount );
	}

	/// <summary>
	/// Returns the folder to save reports in, creating a new one when none is set.
	/// </summary>
	/// <returns>The full path to the folder to save reports in, or an empty string if there is no project.</returns>
	public static string GetReportFolder()
	{
		// Once a folder has been made, later calls return the cached path without checking that
		// the folder still exists.
		if ( false == string.IsNullOrEmpty( OutputFolder ) )
		{
			return OutputFolder;
		}

		string projectPath = AllSiteSettings.ProjectPath;

		if ( string.IsNullOrEmpty( projectPath ) )
		{
			return string.Empty;
		}

		// The folder name is "GPS-", then the current time formatted with
		// CommonParseUtilities.dateTimeParsing, then a trailing "-". It sits under
		// AllSiteSettings.TextReportsPath.
		String result = System.IO.Path.Combine( AllSiteSettings.TextReportsPath, "GPS-" + DateTime.Now.ToString( CommonParseUtilities.dateTimeParsing ) + "-" );

		// Ensure the folder exists
		if ( !System.IO.Directory.Exists( result ) )
		{
			System.IO.Directory.CreateDirectory( result );
		}

		OutputFolder = result;
		return result;
	}

	public void ToXmlElement( XmlWriter xmlWriter, string elementName )
	{
		// XmlWriter needs attributes written before any child content, so the three header
		// attributes come first.
		xmlWriter.WriteStartElement( elementName );
		{
			#region Header

			xmlWriter.WriteAttributeString( Global.FILENAME_SCREENSHOT, ReportName );
			xmlWriter.WriteAttributeString( Global.FILENAME_LOCALISED_TIME, System.Xml.XmlConvert.ToString( Time, CommonParseUtilities.dateTimeParsing ) );
			xmlWriter.WriteAttributeString( Global.FILENAME_CULTURE_NAME, Language.CultureName );

			// Write out all item values
			xmlWriter.WriteStartElement( Global.FILENAME );
			// ItemValues and Items are iterated directly, so a null array throws. Empty arrays
			// give an empty Global.FILENAME element and no string items.
			foreach ( string tag in ItemValues )
			{
				xmlWriter.WriteElementString( Global.STRING, tag );
			}
			xmlWriter.WriteEndElement();

			// Save the snapshot
			if ( null != Snapshot )
			{
				NLGraphics.WriteElementToXml( xmlWriter, Global.SNAPSHOT, Snapshot );
			}

			#endregion

			// Write out all displayed strings
			foreach ( ITestDisplayedStringItem item in Items )
			{
				item.ToXmlElement( xmlWriter, Global.STRING_ITEM );
			}
		}
		xmlWriter.WriteEndElement();
	}

	#endregion
}
