/*
 * Describes which classes take part in serialization. Each ClassSD pairs a byte class id with a
 * Type and a list of FieldSD entries, and SerializationDefinitions holds those entries plus the
 * bit width used for class ids. Lookups by id or by type scan the list in order, return the first
 * match, and return null when none matches. Both constructors keep the caller's list itself, so
 * later changes to that list are seen here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuestModel
{
    public class SerializationDefinitions
    {
        /// <summary>
        /// The one-argument constructor leaves this default in place.
        /// </summary>
        protected int classIdBitLength = 5; // values between 0 and 31
        protected List<ClassSD> definitions = new List<ClassSD>();

        public SerializationDefinitions(int classIdBitLength, List<ClassSD> definitions)
        {
            this.classIdBitLength = classIdBitLength;
            this.definitions = definitions;
        }

        public SerializationDefinitions(List<ClassSD> definitions)
        {
            this.definitions = definitions;
        }

        public bool ContainsClassId(int classId) { return FindByClassId(classId) != null; }
        public bool ContainsClassType(Type type) { return FindByClassType(type) != null; }

        /// <summary>
        /// ClassSD ids are bytes, so any classId outside 0–255 never matches.
        /// </summary>
        public ClassSD FindByClassId(int classId)
        {
            foreach (var definition in definitions) {
                if (definition.GetClassId() == classId) {
                    return definition;
                }
            }
            return null;
        }
        
        public ClassSD FindByClassType(Type type)
        {
            foreach (var definition in definitions) {
                if (definition.GetClassType() == type) {
                    return definition;
                }
            }
            return null;
        }

        internal int GetClassIdBitLength()
        {
            return classIdBitLength;
        }
    }

    /// <summary>
    /// Names one field of a class; the bit length and type are optional and stay null when not
    /// given.
    /// </summary>
    public class FieldSD
    {
        protected string fieldName;
        protected Type fieldType;
        protected int? fieldBitLength;

        public FieldSD(string fieldName, int? fieldBitLength = null, Type fieldType = null)
        {
            this.fieldName = fieldName;
            this.fieldType = fieldType;
            this.fieldBitLength = fieldBitLength;
        }

        public string GetName() { return fieldName; }
        public Type GetFieldType() { return fieldType; }
        public int? GetBitLength() { return fieldBitLength; }
    }

    /// <summary>
    /// The class id is a byte, while the bit width used for ids is set on SerializationDefinitions.
    /// </summary>
    public class ClassSD
    {
        protected Type classType;
        protected byte classId;
        protected List<FieldSD> fieldSDs;

        public ClassSD(byte classId, Type classType, List<FieldSD> fieldSDs)
        {
            this.classType = classType;
            this.classId = classId;
            this.fieldSDs = fieldSDs;
        }

        public byte GetClassId() { return classId; }
        public Type GetClassType() { return classType; }
        public List<FieldSD> GetFieldSDs() { return fieldSDs; }
    }
}
