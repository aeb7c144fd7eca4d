/*
 * Declares the enums that configure an info panel: where its title and image sit, which function
 * it displays, which part of a selected article it shows and how a course is labelled. Some
 * members are aliases of others, and the last two enums start at 1.
 */
using System;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	public enum InfoPanelTitlePositions {
		None,
		Top,
		Bottom,
		Left,
		Right,
		TopLeft,
		Center,
		/// <summary>
		/// Alias with the same value as TopLeft, so the two compare equal.
		/// </summary>
		tpTopLeft = TopLeft
	};

	public enum InfoPanelImagePositions {
		Top,
		Left,
		Bottom,
		Right,
		Center,
		ImgHidden
	};

	public enum InfoPanelFunctions {
		FixedText,
		InfoText,
		CurrentOperator,
		Subtotal,
		ArticlesCount,
		CurrentCourse,
		AmountToPay,
		PaymentsResume,
		CurrentTable,
		CurrentPricelevel,
		CustomerInfo,
		CustomerInfoExtended,
		DateTime,
		DistributionFiles,
		ConnectAndSend,
		OnlineOffline,
		PromotionSuggestedSale,
		VATInfo,
		SplitDivideInfo,
		SelectedArticleInfo,
		CurrentShop,
		CurrentTill,
		CurrentSeatNumber,
		CurrentGuestsNumber,
		HandheldLevels,
		SelectedArticleExtendedInfo,
		ComputerName,
		SubtotalWithoutTax,
		SoftwareVersion,
		CustomPluginInfo,
		TableOwner,
		ArticleCustomerInfo,
		ArticleDisplay,
		ArticleNotInAutoOrderNotices,
		OrderMenuName,
		/// <summary>
		/// Alias of FixedText; both have the value 0.
		/// </summary>
		Text = FixedText
	}
	/// <summary>
	/// Which part of a selected item is shown in SelectedArticleInfo part of infopanel
	/// </summary>
	public enum InfoPanelSelectedArticleParameters {
		/// <summary>
		/// Numbering starts at 1, so the default value 0 matches no named member.
		/// </summary>
		Description=1,
		PrintoutNotes=2,
		CurrentVATPercent=3,
		ShortDescription=4
	};

	/// <summary>
	/// Show only ID vs Description vs Id+Description of Course
	/// </summary>
	public enum InfoPanelSampleCourseShowingStyle {
		/// <summary>
		/// Starts at 1 as well, so the default value 0 matches no style here either.
		/// </summary>
		ShowCodeAndDescription = 1,
		ShowOnlyDescription = 2,
		ShowDescriptionAndCode = 3,
	}
		
}
