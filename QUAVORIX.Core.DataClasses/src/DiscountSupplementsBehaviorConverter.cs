/*
 * Extension methods that convert between the shared DiscountsSupplementsBehaviour enum and the
 * matching nested enums of DbArticle and DbMenu, in both directions. Each method maps the same
 * four cases name for name: Allowed, NoDiscounts, NoSupplements and NoDiscountsNoSupplements. Any
 * value outside these four, such as an undefined integer cast to the enum, throws
 * InvalidCastException instead of falling back. An article setting can therefore reach a menu
 * through the shared enum, e.g. ToDiscountSupplementBehavior followed by ToMenuBehavior.
 */
using System;

namespace QUAVORIX.Core.DataClasses
{
	public static class DiscountSupplementsBehaviorConverter
	{
		public static DbArticle.DiscountsSupplementsBehaviour ToArticleBehavior(this DiscountsSupplementsBehaviour myBehavior)
		{
			// This starting value is overwritten in every case that returns, so it never decides
			// the result.
			DbArticle.DiscountsSupplementsBehaviour result = DbArticle.DiscountsSupplementsBehaviour.Allowed;
			switch (myBehavior)
			{
			case DiscountsSupplementsBehaviour.NoDiscounts:
				result = DbArticle.DiscountsSupplementsBehaviour.NoDiscounts;
				break;
			case DiscountsSupplementsBehaviour.NoDiscountsNoSupplements:
				result = DbArticle.DiscountsSupplementsBehaviour.NoDiscountsNoSupplements;
				break;
			case DiscountsSupplementsBehaviour.NoSupplements:
				// The article enum spells this member NoSupplemets; it corresponds to the shared
				// NoSupplements.
				result = DbArticle.DiscountsSupplementsBehaviour.NoSupplemets;
				break;
			case DiscountsSupplementsBehaviour.Allowed:
				result = DbArticle.DiscountsSupplementsBehaviour.Allowed;
				break;
			default:
				// Reached only by values outside the four named members, so the switch never
				// returns a silent default.
				throw new InvalidCastException();
			}
			return result;
		}

		public static DbMenu.DicountsSupplementsBehaviour ToMenuBehavior(this DiscountsSupplementsBehaviour myBehavior)
		{
			DbMenu.DicountsSupplementsBehaviour result = DbMenu.DicountsSupplementsBehaviour.Allowed;
			switch (myBehavior)
			{
			case DiscountsSupplementsBehaviour.NoDiscounts:
				result = DbMenu.DicountsSupplementsBehaviour.NoDiscounts;
				break;
			case DiscountsSupplementsBehaviour.NoDiscountsNoSupplements:
				result = DbMenu.DicountsSupplementsBehaviour.NoDiscountsNoSupplements;
				break;
			case DiscountsSupplementsBehaviour.NoSupplements:
				result = DbMenu.DicountsSupplementsBehaviour.NoSupplemets;
				break;
			case DiscountsSupplementsBehaviour.Allowed:
				result = DbMenu.DicountsSupplementsBehaviour.Allowed;
				break;
			default:
				throw new InvalidCastException();
			}
			return result;
		}

		/// <summary>
		/// The reverse of ToMenuBehavior; the menu member NoSupplemets maps back to NoSupplements,
		/// and other undefined values throw.
		/// </summary>
		public static DiscountsSupplementsBehaviour ToDiscountSupplementBehavior(this DbMenu.DicountsSupplementsBehaviour menuBehavior)
		{
			DiscountsSupplementsBehaviour result = DiscountsSupplementsBehaviour.Allowed;
			switch (menuBehavior)
			{
			case DbMenu.DicountsSupplementsBehaviour.NoDiscounts:
				result = DiscountsSupplementsBehaviour.NoDiscounts;
				break;
			case DbMenu.DicountsSupplementsBehaviour.NoDiscountsNoSupplements:
				result = DiscountsSupplementsBehaviour.NoDiscountsNoSupplements;
				break;
			case DbMenu.DicountsSupplementsBehaviour.NoSupplemets:
				result = DiscountsSupplementsBehaviour.NoSupplements;
				break;
			case DbMenu.DicountsSupplementsBehaviour.Allowed:
				result = DiscountsSupplementsBehaviour.Allowed;
				break;
			default:
				throw new InvalidCastException();
			}
			return result;
		}

		/// <summary>
		/// The reverse of ToArticleBehavior, with the same four cases and the same throw for any
		/// other value.
		/// </summary>
		public static DiscountsSupplementsBehaviour ToDiscountSupplementBehavior(this DbArticle.DiscountsSupplementsBehaviour articleBehavior)
		{
			DiscountsSupplementsBehaviour result = DiscountsSupplementsBehaviour.Allowed;
			switch (articleBehavior)
			{
			case DbArticle.DiscountsSupplementsBehaviour.NoDiscounts:
				result = DiscountsSupplementsBehaviour.NoDiscounts;
				break;
			case DbArticle.DiscountsSupplementsBehaviour.NoDiscountsNoSupplements:
				result = DiscountsSupplementsBehaviour.NoDiscountsNoSupplements;
				break;
			case DbArticle.DiscountsSupplementsBehaviour.NoSupplemets:
				result = DiscountsSupplementsBehaviour.NoSupplements;
				break;
			case DbArticle.DiscountsSupplementsBehaviour.Allowed:
				result = DiscountsSupplementsBehaviour.Allowed;
				break;
			default:
				throw new InvalidCastException();
			}
			return result;
		}
	}
}
