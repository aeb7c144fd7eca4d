/*
 * Extends CustomerInputResult with an anniversary date and contact fields, whose strings start
 * empty rather than null.
 */
using System;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
	public  class CustomerExtendedInputResults : CustomerInputResult
	{
			public DateTime Anniversary;
      public string Email = "";
      public string Title = "";
      public string C_o = "";
      public string Phone = "";
      public string Fax = "";
	}
}
