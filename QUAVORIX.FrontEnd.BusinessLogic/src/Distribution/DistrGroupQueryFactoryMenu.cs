/*
 * Points the group queries at menu_distributed_group, keyed by menu_id, with path prefix Menus.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public class DistrGroupQueryFactoryMenu : DistrGroupQueryFactory
    {
        public override string TableName { get { return "menu_distributed_group"; } }
        public override string PathPrefix { get { return "Menus"; } }
        public override string ForeignKeyFieldName { get { return "menu_id"; } }
    }
}
