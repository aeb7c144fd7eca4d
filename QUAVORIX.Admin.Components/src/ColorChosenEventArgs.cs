namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Event für die Auswahl einer Farbe.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ColorChosen(object sender, ColorChosenEventArgs e);
}
