/*
 * The archive server as its administration sees it: connection, default server, media folder and
 * protocols, its drives with their media, caches, server pools and global pools, and shutdown.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public interface ISaperionServer
    {
        string DefaultServer { get; set; }
        string MediaDirectory { get; set; }
        string Protocols { get; set; }
        bool ServerProblems { get; }
        bool Connect();
        bool Connect(string serverName);
        bool Connect(string serverName, string password);
        bool Connected { get; }
        bool SetPassword(string oldPwd, string newPwd);
        IDrivesCollection Drives { get; }
        IDrive GetDrive(string driveName);
        bool Shutdown();
        ICacheCollection Caches { get; }
        IServerPoolCollection ServerPools { get; }
        IGlobalPoolCollection GlobalPools { get; }
    }
}
