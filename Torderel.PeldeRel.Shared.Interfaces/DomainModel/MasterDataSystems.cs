/*
 * The master-data systems the DMS takes its clients, orders and case files from, as the system
 * settings row (SYS_TORDEREL.STAMMDATEN) names them.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public enum MasterDataSystems
    {
        None = 0,
        EoClassic,
        EoComfort,
        RevenueAccounting,
        TorderelPartnerRechnungswesen
    }
}
