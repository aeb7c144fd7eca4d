/*
 * Represents a service charge line at one percent, tied to a list of article IDs in the owner
 * transaction. RecalculateAmount sums those articles' base amounts, derives the service from the
 * percent unless an amount was forced through ServiceAmount, and DistributeService writes each
 * article's share back to it. ClearArticleList drops the links and resets the articles' service
 * amounts to -1, as RefreshServiceSupplements does before relinking and recalculating.
 */
using System.Collections;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransServiceSupplement : TransItem
    {
        private DbShop.ServiceTypes serviceType;
        public DbShop.ServiceTypes ServiceType
        {
            get { return serviceType; }
        }

        private decimal servicePercent;
        public decimal ServicePercent
        {
            get { return servicePercent; }
        }

        private decimal serviceAmount;
        public decimal ServiceAmount
        {
            get { return serviceAmount; }
            // Any assignment through the setter, even of the current value, forces the amount:
            // later recalculations keep it instead of applying the percent, and the description
            // drops the percent. ChangeSign writes the field directly and so does not force it.
            set
            {
                OnChangeServiceAmount();
                serviceAmount=value;
            }
        }

        private void OnChangeServiceAmount()
        {
            forcedServiceAmount=true;
        }

        private bool forcedServiceAmount=false;
        public bool ForcedServiceAmount
        {
            get {return forcedServiceAmount;}
        }

        private decimal articlesAmount=0;
        public decimal ArticlesAmount
        {
            get { return articlesAmount; }
        }

        public override string GetDescription(BLogic bl)
        {
            if(forcedServiceAmount)
            {
                return Trl.T("Service");
            }
            else
            {
                return Trl.T("Service {0}%",this.ServicePercent);
            }
        }

        private ArrayList articlesID=new ArrayList();

        public TransServiceSupplement()
        {
            this.ItemType=TransItem.ItemTypes.TransServiceSupplement;
        }

        public TransServiceSupplement(int itemID, int tillID,
            DbOperator dbOperator, int creationTillID,
            TransItem owner,
            decimal servicePercentage, DbShop.ServiceTypes serviceType) : this()
        {
            this.Init(itemID,tillID,dbOperator,creationTillID);
            this.Owner=owner;
            this.servicePercent=servicePercentage;
            this.serviceType=serviceType;
        }

        /// <summary>
        /// Only IDs still found as a TransArticle in the owner transaction are reset, but every ID
        /// is dropped from the list.
        /// </summary>
        public void ClearArticleList()
        {
            for(int i=0;i<articlesID.Count;i++)
            {
                long articleID=(long)articlesID[i];
                if(OwnerTransaction.GetItem(articleID) is TransArticle ta)
                {
                    ta.ServiceAmount=-1;
                }
            }
            articlesID.Clear();
        }

        public void AddArticleID(long articleID)
        {
            articlesID.Add(articleID);
        }

        public override void ChangeSign(BLogic bl)
        {
            this.serviceAmount = -this.serviceAmount;
            this.articlesAmount = -this.articlesAmount;
            base.ChangeSign(bl);
        }

        /// <summary>
        /// Returns the articles' base total, not the service. Under the PH country setting with a
        /// known VAT percent the base is the total price net of VAT, so 11.00 at 10 percent VAT
        /// gives 10.00; otherwise it is the discounted price. Unless forced, the service is the
        /// rounded percentage, so 10 percent of 10.00 gives 1.00.
        /// </summary>
        public decimal RecalculateAmount(BLogic bl)
        {
            articlesAmount=0;
            for(int i=0;i<articlesID.Count;i++)
            {
                long articleID=(long)articlesID[i];
                TransArticle transArticle = OwnerTransaction.GetItem(articleID) as TransArticle;
                // The forced flag is copied to each linked article.
                transArticle.ForcedServiceAmount = forcedServiceAmount;
                if(bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.PH && transArticle.GetVatPercent(bl) != -1)
                {
                    articlesAmount+=bl.Round(transArticle.GetTotalPrice(bl) /
                        (1 + transArticle.GetVatPercent(bl) / 100));
                }
                else
                {
                    articlesAmount+=transArticle.GetTotalDiscountedPrice(bl);
                }
            }
            if (!forcedServiceAmount)
            {
                serviceAmount = bl.Round(articlesAmount * this.ServicePercent / 100);
            }
            DistributeService(bl);
            return articlesAmount;
        }

        /// <summary>
        /// Distributes the service amount over the corresponding articles
        /// </summary>
        private void DistributeService(BLogic bl)
        {
            // Each article gets the remaining service times its share of the remaining base, and
            // both remainders are then reduced, so later articles absorb earlier rounding. Service
            // 1.00 over bases 3.00 and 1.00 gives 0.75, then the remaining 0.25 over 1.00 gives
            // 0.25. With a zero base total every article gets 0.
            decimal toDistribute=serviceAmount;
            decimal total=articlesAmount;
            for(int i=0;i<articlesID.Count;i++)
            {
                long articleID=(long)articlesID[i];
                TransArticle transArticle = OwnerTransaction.GetItem(articleID) as TransArticle;
                decimal amount=0;
                if(total != 0)
                {
                    if(bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.PH && transArticle.GetVatPercent(bl) != -1)
                    {
                        amount=Util.Round(toDistribute /
                            total * bl.Round(transArticle.GetTotalPrice(bl) / (1 + transArticle.GetVatPercent(bl) / 100)), bl.CentFactor);
                    }
                    else
                    {
                        amount=Util.Round(toDistribute /
                            total * transArticle.GetTotalDiscountedPrice(bl), bl.CentFactor);
                    }
                }
                toDistribute-=amount;
                if(bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.PH && transArticle.GetVatPercent(bl) != -1)
                {
                    total-=bl.Round(transArticle.GetTotalPrice(bl) / (1 + transArticle.GetVatPercent(bl) / 100));
                }
                else
                {
                    total-=transArticle.GetTotalDiscountedPrice(bl);
                }
                transArticle.ServiceAmount=amount;
            }
            // Whatever is left after rounding, or the whole amount when the base total was zero,
            // goes to the last linked article.
            if(articlesID.Count>0 && toDistribute!=0)
            {
                long lastArticleID=(long)articlesID[this.articlesID.Count-1];
                (OwnerTransaction.GetItem(lastArticleID) as TransArticle).ServiceAmount+=toDistribute;
            }
        }

        /// <summary>
        /// The hash code is written as a field alongside percent, amount and forced flag, and the
        /// element is closed before the base class writes its own part.
        /// </summary>
        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("trans_services");
            writer.WriteField("hash_code",GetHashCode());
            writer.WriteField("service_percent",ServicePercent);
            writer.WriteField("amount",ServiceAmount);
            writer.WriteField("forced_amount", forcedServiceAmount);
            bl.PM.SerializeToDbTransItemInElement(writer, this);
            writer.WriteEndElement();
            base.SerializeToDB(bl, writer);
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("trans-service");
            writer.WriteElement("amount-forced", forcedServiceAmount);
            writer.WriteElement("service-percent",ServicePercent);
            writer.WriteElement("articles-amount",(GetHideAmountInPrint(bl)) ? this.zeroAmount : ArticlesAmount);
            writer.WriteElement("service-amount",(GetHideAmountInPrint(bl)) ? this.zeroAmount : ServiceAmount);
            bl.PM.SerializeToPrinterTransItemInElement(writer, this);
            writer.WriteEndElement();
            base.SerializeToPrinter (bl, writer);
        }
    }
}
