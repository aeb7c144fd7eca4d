using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.CustomerStatement
{
    /// <summary>
    /// The lines of one transaction of the customer statement (customer_statement_details, narrowed
    /// by the statement to the transaction being printed): article, quantity and amount, and with
    /// the special prepayment also the amount paid from the prepayment.
    /// </summary>
    public class CustomerStatementReportDetails : XtraReport
    {
        private XRTableCell prepaymentTitle;
        private XRTableCell prepaymentValue;

        public CustomerStatementReportDetails()
        {
            InitializeComponent();
        }

        /// <summary>Shows the prepayment column when the special prepayment is in use.</summary>
        public bool UseSpecialPrepayment
        {
            get { return prepaymentValue.Visible; }
            set { prepaymentTitle.Visible = prepaymentValue.Visible = value; }
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            XRTableRow titles = new XRTableRow();
            XRTableRow values = new XRTableRow();
            string[] fields = { "article_description", "quantity", "amount", "prepayment_amount" };
            string[] captions = { "Article", "Quantity", "Amount", "Prepayment" };
            double[] weights = { 3, 1, 1, 1 };
            for (int i = 0; i < fields.Length; i++)
            {
                XRTableCell title = new XRTableCell { Text = captions[i], Weight = weights[i], TextAlignment = i == 0 ? TextAlignment.TopLeft : TextAlignment.TopRight };
                XRTableCell value = new XRTableCell { Weight = weights[i], TextAlignment = title.TextAlignment };
                value.DataBindings.Add("Text", null, "customer_statement_details." + fields[i], i == 0 ? null : i == 1 ? "{0:0.###}" : "{0:N}");
                titles.Cells.Add(title);
                values.Cells.Add(value);
                if (i == 3)
                {
                    prepaymentTitle = title;
                    prepaymentValue = value;
                }
            }
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 20F };
            header.Controls.Add(new XRTable { SizeF = new SizeF(600F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titles } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(600F, 18F), Rows = { values } });
            Bands.AddRange(new Band[] { header, detail });
            DataMember = "customer_statement_details";
            UseSpecialPrepayment = false;
        }
    }
}
