/*
 * Holds one drink dispenser credit as plain public fields, passed to SendDrinkDispenserCredit with
 * a gateway address.
 */
namespace QUAVORIX.Messaging.DrinkDispensers;

public class DrinkDispenserCredit
{
    public int DrinkDispenserCode;
    public int Quantity;
    public int DrinkDispenserArticleCode;
    public string ArticleCode;
    public int OperatorCode;
    public string ErrorMessage;
    public string RecordNum;
}
