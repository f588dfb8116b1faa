using NHibernate;

namespace Daldadex.BLL
{
    /// <summary>
    /// Pricing of issued stock by the weighted average of a period.
    /// </summary>
    public class TypeCostInventoryBLL
    {
        private ISession normalSession;
        private IStatelessSession statelessSession;

        public TypeCostInventoryBLL(ISession normalSession, IStatelessSession statelessSession)
        {
            this.normalSession = normalSession;
            this.statelessSession = statelessSession;
        }
    }
}
