/*
 * Holds one shop as a plain in-memory item with a code, description, optional parent, selection
 * flag, status and file name. Each one gets an ID from a static counter when it is constructed.
 */
using Plugin.PricelevelsDeployer;

namespace Plugin.PricelevelsDeployer.Admin.DataClasses
{
    using QUAVORIX.Admin.Components;
    using QUAVORIX.SharedData.DbData;
    using QUAVORIX.Utilities;

    internal class PricelevelShop
    {
        /// <summary>
        /// Starts at 1 and grows by one for each object constructed, so IDs are unique only within
        /// one run.
        /// </summary>
        private static int UniqueID = 1;

        public int ID { get; set; }

        public int DataSourceID { get; set; }

        public int Code { get; set; }

        public string Description { get; set; }        

        public int? ParentID { get; set; }

        public bool Selected { get; set; }

        public PricelevelShopStatus Status { get; set; }

        public string FileName { get; set; }

        public string Value
        {
            get
            {
                // For Code 12 and Description "North" this yields "12 - North".
                return $"{Code} - {Description}";
            }
        }

        public PricelevelShop(int datasourceID, int code, string description) : this(datasourceID, code, description, default(int?))
        {            
        }

        public PricelevelShop(int datasourceID, int code, string description, int? parentId)
        {
            ID = UniqueID++;
            DataSourceID = datasourceID;
            Code = code;
            Description = description;
            ParentID = parentId;
        }        
    }
}
