namespace PeldeRel.Configuration.Interface.Services
{
  /// <summary>
  /// Class that holds available components of the SDK
  /// </summary>
  public static class CompKeys
  {
    /// <summary>KanzleiSolution Basis Pro Installation</summary>
    public const string EoBasisPro = "K0005000";

    /// <summary>KanzleiSolution Basis Pro Installation with Company-Market</summary>
    public const string EoBasisProCompany = "K0005035";

    /// <summary>KanzleiSolution Basis Pro Installation with Tax-Office</summary>
    public const string EoBasisProTaxOffice = "K0005034";

    /// <summary>KanzleiSolution Basis Pro Installation with Public-Sector</summary>
    public const string EoBasisProPublicSector = "AK000207";

    /// <summary>KanzleiSolution Comfort Pro Installation</summary>
    public const string EoComfortPro = "K0005060";

    /// <summary>Umgebung Wirtschaftsberatung</summary>
    public const string WirtschaftsBeratung = "W0000002";

    /// <summary>KanzleiSolution Comfort Installation</summary>
    public const string EoComfort = "I0000005";

    /// <summary>Anmeldemodul</summary>
    public const string EoPhantasy = "K0000039";

    /// <summary>Unternehmensstruturen</summary>
    public const string EoCompanyStructures = "K0005107";

    /// <summary>KanzleiSolution Basis Pro Installation</summary>
    public const string EoBasisProSdd = "K0005004";

    /// <summary>Umgebung für Kammern und Verbände</summary>
    public const string KammernUndVerbaende = "KUV00000";

    /// <summary>EMA Client</summary>
    public const string EmaClient = "K0008023";

    /// <summary>EMA Server</summary>
    public const string EmaServer = "K0008025";

    /// <summary>DmsAllInOne</summary>
    public const string DmsAllInOne = "PAK08535";
  }
}
