/*
 * Holds an in-memory element tree in which each node has a name, an ordered list of name/value
 * pairs and an ordered list of children, both lists created empty so they are never null.
 * CreateChild appends the new node and returns it so it can be filled, and the WriteElement
 * extension writes values before children.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class XmlElementContainer
    {
        public string Name;
        public List<ElementValue> Values;
        public List<XmlElementContainer> Childs;

        public XmlElementContainer(string name)
        {
            Name = name;
            Values = new List<ElementValue>();
            Childs = new List<XmlElementContainer>();
        }
        public XmlElementContainer CreateChild(string name)
        {
            XmlElementContainer child = new XmlElementContainer(name);
            Childs.Add(child);
            return child;
        }
        public void AddElementValue(string name, object value)
        {
            ElementValue v = new ElementValue(name, value);
            Values.Add(v);
        }
        public class ElementValue
        {
            public string Name;
            public object Value;

            public ElementValue(string name, object value)
            {
                Name = name;
                Value = value;
            }
        }
    }
}
