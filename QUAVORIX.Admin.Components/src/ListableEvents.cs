namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Delegate zum Hinzufügen von zusätzlichen Suchboxen
    /// </summary>
    public delegate void CustomizeSearch(QUAVORIX.DbHelper.SqlParser sql);

    /// <summary>
    /// Delegate für die Permission
    /// </summary>
    /// <param name="formName">Name des Formulars.</param>
    /// <returns></returns>
    public delegate Permissions GetPermissionCallback(string formName);

    /// <summary>
    /// Dient zum Öffnen von MDI-Form 
    /// </summary>
    /// <param name="formType">Zu öffnendes Formular</param>
    /// <param name="recordId">
    ///     Wenn grösser 0: Programm versucht einen Datensatz zu laden. 
    ///     Ist 0: es wird neuer Datensatz hinzugefügt
    /// </param>
    public delegate void OpenMdiForm(System.Type formType, int recordId);
}
