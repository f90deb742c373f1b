/*
 * Names a group and holds an optional array of string parameters; the name is required at
 * construction, and parameters are read back by one-based position.
 */
using System;

public class Group
    {
        private String name = null;
        private String[] param = null;

        public Group(String name) :
            this(name, null)
        {
        }

        public Group(String name, params string[] param)
        {
            // Only the constructor rejects a null name; setName accepts null, which then makes
            // isValid false.
            if (name == null)
            {
                throw new ArgumentException("name is null");
            }
            this.name = name;
            this.param = param;
        }

        public String getName()
        {
            return name;
        }

        public void setName(String name)
        {
            this.name = name;
        }

        public String[] getParams()
        {
            return param;
        }

        /// <summary>
        /// seq is one-based, so getParam(1) returns param[0]; null comes back when there are no
        /// parameters or seq is above their count.
        /// </summary>
        public String getParam(int seq)
        {
            if (param == null || seq > param.Length)
            {
                return null;
            }
            else
            {
                return param[seq - 1];
            }
        }

        public override String ToString()
        {
            return "Group [name=" + name +
               ", params=" + param + "]";
        }

        public bool isValid()
        {
            return name != null;
        }

        /// <summary>
        /// The copy receives the same array reference, so changing an element through one Group
        /// shows in the other.
        /// </summary>
        public Group clone()
        {
            return new Group(name, param);
        }
    }
