using Object = UnityEngine.Object;
#if UNITY_EDITOR
    using UnityEditor;
    using UnityEditor.AnimatedValues;
    using Guid = System.Runtime.InteropServices.GuidAttribute;
#endif
using System;
using System.Collections.Generic;

using UnityEngine;
namespace WelveDor.Utilities
{
#if UNITY_EDITOR
[CustomPropertyDrawer(typeof(WelveDor.Utilities.TagSelectorAttribute))]
[Guid("31370ba7-6b42-4ce4-81c4-d41b405a581b")]
public class TagSelectorPropertyDrawer : PropertyDrawer
{
    public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
    {
        var attrib = this.attribute as WelveDor.Utilities.TagSelectorAttribute;

        if (attrib.UseDefaultTagFieldDrawer)
        {
            property.stringValue = EditorGUI.TagField(position, label, property.stringValue);
        }
        else 
        {
            //generate the taglist + custom tags
            List<string> tagList = new List<string>();
            tagList.Add("<NoTag>");
            tagList.AddRange(UnityEditorInternal.InternalEditorUtility.tags);
            string propertyString = property.stringValue;
            int index = -1;
            if(propertyString=="")
            {
                //The tag is empty
                index = 0; //first index is the special <NoTag> value
            }
            else 
            {
                //check if there is an entry that matches the entry and get the index
                //we skip index 0 as that is a special value which corresponds to NoTag
                for (int i=1;i<tagList.Count;i++)
                {
                    if(tagList[i]==propertyString)
                    {
                        index = i;
                        break;
                    }
                }
            }

            //Draw the popup box with the current selected index
            index = EditorGUI.Popup(position, label.text, index, tagList.ToArray());

            //Adjust the actual string value of the property based on the selection
            if(index == 0)
            {
                property.stringValue="";
            }
            else if(index >= 1)
            {
                property.stringValue=tagList[index];
            }
            else 
            {
                property.stringValue="";
            }
        }

    }
}
#endif
    public class TagSelectorAttribute : PropertyAttribute
    {
        public bool UseDefaultTagFieldDrawer = false;
    }

    public static class TransformExtensions
    {
        public static void placeAt(this Transform t, Transform loc)
        {
            t.position = loc.position;
            t.rotation = loc.rotation;
        }
    }
}
