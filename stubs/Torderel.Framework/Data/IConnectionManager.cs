/*
 * Stand-in for the host framework's connection manager (Torderel.Framework.Data.IConnectionManager):
 * parts register connection configurations under a key and get a new connection for a key.
 */
namespace Torderel.Framework.Data
{
    public interface IConnectionManager
    {
        bool ContainsKey(string key);

        void AddNew(ConnectionConfiguration configuration);

        void Remove(string key);

        /// <summary>A new, closed connection for the configuration registered under the key.</summary>
        ITorderelSqlConnection Get(string key);
    }
}
