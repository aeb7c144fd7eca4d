/*
 * A hyperlink label that, on click, hands a non-blank LinkUrl to Process.Start and logs any
 * exception instead of rethrowing it.
 */
using System;
using QUAVORIX.Core.Debug;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin.Components
{
	public class QUAVORIXHyperlink : HyperlinkLabelControl
	{
		private string _linkUrl;
		
		public QUAVORIXHyperlink()
		{
			Click += QUAVORIXHyperlink_Click;
		}

		private void QUAVORIXHyperlink_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrWhiteSpace(LinkUrl))
			{
				try
				{
					System.Diagnostics.Process.Start(LinkUrl);
				}
				catch (Exception ex)
				{
					Trace.LogException(ex, "Exception while starting default web browser with link: " + LinkUrl, false);
				}
			}
		}

		public bool ShowLinkUrlInTooltip { get; set; }
		public string LinkUrl
		{
			get
			{
				return _linkUrl;
			}
			set
			{
				_linkUrl = value;
				// The tooltip is only set if ShowLinkUrlInTooltip is already true when LinkUrl is
				// assigned, so set the flag first.
				if (ShowLinkUrlInTooltip)
				{
					ToolTip = _linkUrl;
				}
			}
		}
	}
}
