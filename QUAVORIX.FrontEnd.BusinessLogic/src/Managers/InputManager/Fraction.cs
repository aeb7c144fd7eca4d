namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager;

/// <summary>
/// A structure that contains a facion.
/// </summary>
public struct Fraction
{
    /// <summary>
    /// Stores the values as given. Nothing here reduces the fraction, rejects a zero denominator or
    /// checks TextValue against the numbers.
    /// </summary>
    public Fraction(int numerator, int denominator, string textValue)
    {
        this.Numerator = numerator;
        this.Denominator = denominator;
        this.TextValue = textValue;
    }

    /// <summary>
    /// The numerator of the fraction.
    /// </summary>
    public int Numerator { get; set; }

    /// <summary>
    /// The denominator of the fraction.
    /// </summary>
    public int Denominator { get; set; }

    /// <summary>
    /// The text value of the fraction.
    /// </summary>
    public string TextValue { get; set; }
}
