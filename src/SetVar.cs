/*
 * Pairs a variable name with a value and an optional second value; only the name is required for
 * isValid. Two named constants give variable names for callers to use.
 */
using System;

    public class SetVar
    {
        public const String VAR_SHADOWING_DONE = "SHADOWING_DONE";
        public const String VAR_SHADOWING_INIT = "SHADOWING_INIT";
        private String var;
        private String value;
        private String value2;

        public SetVar(String var, String value) :
            this(var, value, null)
        {
        }

        /// <summary>
        /// All three fields are set only here and have getters alone, so an instance does not
        /// change after construction.
        /// </summary>
        public SetVar(String var, String value, String value2)
        {
            this.var = var;
            this.value = value;
            this.value2 = value2;
        }

        public String getVar()
        {
            return var;
        }

        public String getValue()
        {
            return value;
        }

        public String getValue2()
        {
            return value2;
        }

        public override String ToString()
        {
            return "Setvar [var=" + var +
               ", value=" + value + ", value2=" + value2 + "]";
        }

        public bool isValid()
        {
            return var != null;
        }

        public SetVar clone()
        {
            return new SetVar(var, value, value2);
        }

    }
