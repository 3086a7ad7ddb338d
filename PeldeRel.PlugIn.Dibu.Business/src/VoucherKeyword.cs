// PeldeRel.PlugIn.Dibu.Business.VoucherKeyword
namespace PeldeRel.PlugIn.Dibu.Business
{
	/// <summary>
	/// Names the keyword kinds with implicit integer values counting up from zero, so inserting or
	/// reordering members renumbers every later member.
	/// </summary>
	public enum VoucherKeyword
	{
		/// <summary>
		/// None is zero, so it is the default value of any unassigned VoucherKeyword.
		/// </summary>
		None,
		Belegdatum,
		BetragBrutto,
		Belegnummer,
		Waehrung,
		BuSchluessel,
		GegenKonto,
		Belegfeld2,
		Konto,
		Kost1,
		Kost2,
		KostMenge,
		Skonto,
		Buchungstext,
		SollHabenKennzeichen,
		BelegdatumUnsafe,
		BetragBruttoUnsafe,
		BelegnummerUnsafe,
		PositionBelegdatum,
		PositionBetragBrutto,
		PositionBelegnummer,
		UmsatzsteuerId,
		Steuernummer,
		EMail,
		Belegtyp,
		GeschaeftspartnerName,
		Steuer,
		KundenNummer
	}
}
