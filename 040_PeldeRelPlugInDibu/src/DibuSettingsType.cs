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
		Import
	}
}
