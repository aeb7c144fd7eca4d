/*
 * Names six item lists: notes and coins, currencies, cheques, credit cards, vouchers and custom
 * items.
 */
namespace QUAVORIX.Admin;

public enum ActiveList
{
	NotesCoins,
	Currencies,
	Cheques,
	CreditCards,
	Vouchers,
	CustomItems
}
