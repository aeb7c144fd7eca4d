/*
 * Groups integer element ids under one ElementType in a shape Newtonsoft.Json can round-trip, and
 * answers whether a given id is present.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager.DataClasses
{
    public class DisabledTypeElements
    {
        /// <summary>
        /// Members count up from 0, so EnableButtonsSelection is 1 and EnableAllKeys is 2, while
        /// DoNothing shares the value 0 with DisableButtonsSelection.
        /// </summary>
        public enum EnableDisableKeyFunctionParameter
        {
            DisableButtonsSelection,
            EnableButtonsSelection,
            EnableAllKeys,
            // 0 also leaves the mode: the key's parameter 0 (the Admin offers 1 and 2).
            DoNothing = 0
        }

        public enum ElementType
        {
            None,
            Article,
            ArticleButton,
            MenuButton,
            ArticleCommentButton
        }

        public ElementType Type { get; set; }
        /// <summary>
        /// JsonProperty lets Newtonsoft.Json fill the list through the private setter during
        /// deserialization.
        /// </summary>
        [JsonProperty]
        public List<int> ElementIds { get; private set; }

        public bool IsArticle => Type == ElementType.Article;

        /// <summary>
        /// ElementIds stays null until the serializer sets it, so AddElement and Exists throw if
        /// called before then.
        /// </summary>
        public DisabledTypeElements() { }

        public DisabledTypeElements(ElementType elementType, int elementId)
        {
            Type = elementType;
            ElementIds = new List<int>
            {
                elementId
            };
        }

        public DisabledTypeElements(ElementType elementType, List<int> elementIds)
        {
            Type = elementType;
            // The caller's list is stored by reference, so later changes to it show here.
            ElementIds = elementIds;
        }

        public void AddElement(ElementType elementType, int elementId)
        {
            ElementIds.Add(elementId);
        }

        /// <summary>
        /// A linear scan; duplicate ids do not change the answer.
        /// </summary>
        public bool Exists(int elementId)
        {
            return ElementIds.Any(eId => eId == elementId);
        }
    }
}
