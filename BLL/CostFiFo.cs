using NHibernate;

namespace Daldadex.BLL
{
    /// <summary>
    /// The cost of issued stock, taking the oldest receipts first.
    /// </summary>
    public class CostFiFo
    {
        private ISession normalSession;
        private IStatelessSession statelessSession;

        public CostFiFo(ISession normalSession, IStatelessSession statelessSession)
        {
            this.normalSession = normalSession;
            this.statelessSession = statelessSession;
        }
    }
}
