/*
 * Names a quest map object type and one of its slots as plain strings, and resolves them at
 * runtime. Class turns the class name into a Type through reflection. Slot then uses that Type to
 * turn the slot string into an enum value. Every failure is reported as null rather than thrown.
 */
using System;
using QuestModel;
using SydaVikEditor;
using UnityEngine;

[System.Serializable]
public class ConfigQuestMapObjectType {

    [SerializeField]
    public string objectClass;
    [SerializeField]
    public string objectSlot;

    /// <summary>
    /// Prefix tried when the stored class name is not found as written, so "Foo" is also looked up
    /// as "QuestModel.Foo".
    /// </summary>
    public static string objectNamespace = "QuestModel";

    public Type Class {
        get {
            try {
                // A name that already resolves is returned directly by the final line. Only a
                // failed lookup goes on to try the namespace-prefixed name.
                if (Type.GetType(this.objectClass) == null) {
                    if (Type.GetType(ConfigQuestMapObjectType.objectNamespace + "." + this.objectClass) == null) {
                        if (Debug.isDebugBuild) {
                            // When neither name resolves, this only logs. Execution then falls
                            // through to the last return, which yields null.
                            Debug.LogError("Type not found " + this.objectClass);
                        }
                    } else {
                        return Type.GetType(ConfigQuestMapObjectType.objectNamespace + "." + this.objectClass);
                    }
                }
                return Type.GetType(this.objectClass);
            } catch {
                if (Debug.isDebugBuild) {
                    Debug.LogError("Type not found " + this.objectClass);
                }
                return null;
            }
        }
    }

    public Enum Slot {
        get {
            try {
                // Class re-runs the reflection lookup on each read, so this getter resolves the
                // type twice per call.
                if (this.Class != null) {
                    return EnvironmentReader.GetSlotType(this.Class, this.objectSlot);
                } else {
                    return null;
                }
            } catch {
                return null;
            }
        }
    }
}
