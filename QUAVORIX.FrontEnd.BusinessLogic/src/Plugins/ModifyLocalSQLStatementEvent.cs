namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may rewrite a select statement run on the local database.
    /// </summary>
    public delegate void ModifyLocalSQLStatementEvent(ref string sqlStatement);
}
