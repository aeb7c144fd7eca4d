/*
 * Record stating, for one layer number of a till template, whether that layer can be inherited, in
 * tilltpl_inheritable_layers.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("tilltpl_inheritable_layers")]
    public class DbTillTemplateInheritableLayers : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;                                 
        [DbField("till_template_id")]                       
        public int TillTemplateID;                          
        [DbField("layer_num")]                              
        public int LayerNum;                                
        [DbField("is_inheritable")]                         
        public bool IsInheritable;                          
    }
}
