namespace PeldeRel.PlugIn.Dibu
{
	/// <summary>
	/// Typ der geforderten Einstellungen.
	/// </summary>
	public enum DibuSettingsType
	{
		/// <summary>
		/// Steuerungsdaten Erfassungs-/Änderungsdialog.
		/// </summary>
		Accounting,

		/// <summary>
		/// Einstellungen für den Importdialog.
		/// </summary>
		Import,

		/// <summary>
		/// Anzeigeeinstellungen beim Buchen (die Steuerungsdaten).
		/// </summary>
		DisplaySetting = Accounting,

		/// <summary>
		/// Einstellungen für das Holen der Belege (der Import).
		/// </summary>
		Download = Import
	}
}
