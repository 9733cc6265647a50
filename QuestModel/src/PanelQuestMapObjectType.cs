/*
 * One right-panel entry: a parent quest map object type and its child types. ToString labels the
 * entry by the parent's class and slot strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PanelQuestMapObjectType {


    /// <summary>
    /// Produces "class slot" from the raw strings, for example "A B" for class "A" and slot "B".
    /// Without a parent it falls back to the default type-name text.
    /// </summary>
    public override string ToString()
    {
        if (this.QuestMapObjectType != null) {
            return this.QuestMapObjectType.objectClass + " " + this.QuestMapObjectType.objectSlot;
        } else {
            return base.ToString();
        }
    }

    [SerializeField, Tooltip("DOJO EDITOR - Right Panel Item")]
    public ConfigQuestMapObjectType QuestMapObjectType;


    [SerializeField, Tooltip("DOJO EDITOR - Right Panel Item Childs")]
    public List<ConfigQuestMapObjectType> QuestMapObjectTypes = new List<ConfigQuestMapObjectType>();

}
