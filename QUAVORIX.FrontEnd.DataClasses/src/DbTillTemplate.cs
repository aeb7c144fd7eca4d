/*
 * Record for a till template in till_templates. It holds a code, description, visibility criteria,
 * till type, owner link, skin, display options and aspect ratio, plus an array of its inheritable
 * layers.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("till_templates")]
    public class DbTillTemplate : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("code")]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaID;
        [DbField("till_type")]
        public DbTill.Types TillType;
        [DbField("owner_template_id")]
        public int OwnerTemplateID;
        [DbField("is_owner_template")]
        public bool IsOwnerTemplate;
        [DbField("skin_id", NullValue = 0, Nullable = true)]
        public int SkinID;
        [DbField("show_currency_on_selling_list")]
        public bool ShowCurrencyOnSellingList; //740
        /// <summary>
        /// Starts as Ratio4to3, so a template built in code keeps that ratio until it is set.
        /// </summary>
        [DbField("aspect_ratio")]
        public AspectRatios AspectRatio = AspectRatios.Ratio4to3; //770Xb
        /// <summary>
        /// No DbField tag, so it is not a column; it holds an array of
        /// DbTillTemplateInheritableLayers records.
        /// </summary>
        public DbTillTemplateInheritableLayers[] InheritableLayers;       //713W
    }
}
