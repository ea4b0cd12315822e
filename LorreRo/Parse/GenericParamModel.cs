/*
 * Describes one named parameter as plain strings: its name, a display name, its type, its value
 * and that value's type, plus a column name. No setter checks or converts anything, so Value stays
 * text and ValueType is only a label stored beside it.
 */
using System;

namespace LorreRo.Parse
{
    public class GenericParamModel
    {

        private string _ParamName;
        public string ParamName
        {
            get { return _ParamName; }
            set { _ParamName = value; }
        }

        private string _DisplayName;

        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        private string _ParamType;

        public string ParamType
        {
            get { return _ParamType; }
            set { _ParamType = value; }
        }

        private string _value;

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private string _ValueType;

        public string ValueType
        {
            get { return _ValueType; }
            set { _ValueType = value; }
        }

        private string _ColName;

        public string ColName
        {
            get { return _ColName; }
            set { _ColName = value; }
        }
    }
}
