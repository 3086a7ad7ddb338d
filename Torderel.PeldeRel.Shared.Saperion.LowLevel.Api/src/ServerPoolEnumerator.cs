/*
 * Walks the server pools of the server of the archive by index, handing out each item as IServerPool.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class ServerPoolEnumerator : SaperionServerCollectionEnumerator
    {
        public ServerPoolEnumerator(ISaperionServerCollection collection)
            : base(collection)
        {
        }

        public new IServerPool Current
        {
            get { return (IServerPool)base.Current; }
        }
    }
}
