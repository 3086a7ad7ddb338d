/*
 * Declares how callers get the product's program, log, temp, data, database and configuration
 * folders. It also covers reading single values from the broker INI file and asking whether
 * optional components are installed. Every location is a read-only string property, so callers
 * never build these paths themselves. ReadBrokerIniValue takes a section, a key and a fallback
 * string, and always answers with a string. The installation checks are split: IsOcrInstalled and
 * IsServerVersionInstalled are methods, while the SchriftguterstellungPro and Phantasy checks are
 * properties, so callers must use the matching syntax.
 */
namespace PeldeRel.Configuration.Interface.Services {
	/// <summary>
	/// The interface has no setters and no start-up method, so it sets no order in which its
	/// members must be called.
	/// </summary>
	public interface ISystemManager {
		//
		// Summary:
		//     Generisches Ini lesen
		// Parameters:
		//   section:
		//     Seite
		//
		//   key:
		//     key
		//
		//   defaultValue:
		//     default Wert
		//
		// Returns:
		//     value as Zeichenfolge
		string ReadBrokerIniValue(string section, string key, string defaultValue);
		//
		// Summary:
		//     DATA/0000000 oder DATA/0000002 Pfad
		string ActiveDataPath { get; }
		//
		// Summary:
		//     Aktuellens Datenbank Pfad z.B. Database/0000000 Pfad für MS SQL Server
		string ActiveDatabasePath { get; }
		//
		// Summary:
		//     ..\Torderel\System\Dms\
		string PeldeRelProgramDir { get; }
		//
		// Summary:
		//     ..\Torderel\System\Dms\Log
		string LogPath { get; }
		//
		// Summary:
		//     ..\Torderel\System\Dms\Temp
		string PeldeRelTempPath { get; }
		//
		// Summary:
		//     ..\PeldeRel\K0005161\<mandant>\
		string GetK0005161KonfigPath { get; }
		//
		// Summary:
		//     ..\PeldeRel\K0005201\PeldeRel\
		string GetK0005201KonfigPath { get; }
		//
		// Summary:
		//     ..\PeldeRel\K0005161\Torderel\Dms\Log\
		string GetK0005161LogPath { get; }
		//
		// Summary:
		//     ..\Torderel\System\K0000204
		string GetK0000204ProgPath { get; }
		//
		// Summary:
		//     ..\Torderel\System\K0005100
		string GetK0005100ProgPath { get; }
		//
		// Summary:
		//     ..\Torderel\System\K0000203
		string GetK0000203ProgPath { get; }
		//
		// Summary:
		//     Prüft, ob Scanner Installiert
		//
		// Returns:
		//     true bzw. false
		bool IsOcrInstalled();
		//
		// Summary:
		//     Prüft, ob Serverversion installiert
		//
		// Returns:
		//     true bzw. false
		bool IsServerVersionInstalled();
		//
		// Summary:
		//     AppData\Local
		string GetAppData { get; }
		//
		// Summary:
		//     AppData\Roaming
		string GetPeldeRelRoamingPath { get; }
		//
		// Summary:
		//     PeldeRel Viewer Installationspfad
		string ViewerProgPath { get; }
		//
		// Summary:
		//     Prüft unbhängig von der Konfiguration, das Schriftguterstellungspro installiert
		//     ist.
		// Returns:
		//     True, wenn Schriftguterstellungspro installiert ist, ansonsten False.
		bool IsSchriftguterstellungProInstalled { get; }
		//
		// Summary:
		//     Prüft unbhängig von der Konfiguration, ob Phantasy installiert ist.
		// Returns:
		//     True, wenn Phantasy porgramminstiert ist, ansonsten False.
		bool IsPhantasyInstalled { get; }
	}
}
