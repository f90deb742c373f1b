/*
 * A tag carrying a short command code, with the known codes kept as constants; the code is trimmed
 * whenever it is set.
 */
using System;

    public class TagCommand : Tag
    {
        private String comm;
        public const String COMM_PRECHECK = "P";
        public const String COMM_GUESSANDCHECK_1 = "GC1";
        public const String COMM_GUESSANDCHECK_2 = "GC2";
        public const String COMM_GUESSANDCHECK_3 = "GC3";
        public const String COMM_GUESSANDCHECK_n = "GCn";
        public const String COMM_BASICTEST = "B";
        public const String COMM_ACTUALTEST = "A";
        public const String COMM_MYVOCA_CHECK = "M";

        public TagCommand(String comm)
        {
            setComm(comm);
        }

        public void setComm(String comm)
        {
            // "  GC1 " is stored as "GC1", and text of only spaces becomes empty.
            this.comm = (comm != null) ? comm.Trim() : comm;
        }

        public String getComm()
        {
            return comm;
        }

        public override String ToString()
        {
            return "TagCommand [comm=" + comm + "]";
        }

        /// <summary>
        /// The copy takes the command, ID and bind ID but not the layer or bind list.
        /// </summary>
        public override object clone()
        {
            TagCommand t = new TagCommand(comm);
            if (ID != null)
            {
                t.setID(ID);
            }
            if (bindID != null)
            {
                t.setBindID(bindID);
            }
            return t;
        }

        /// <summary>
        /// Null or empty commands fail, including input of only spaces, which trimming has already
        /// emptied.
        /// </summary>
        public override bool isValid()
        {
            return (comm != null && !comm.Equals(""));
        }
    }
