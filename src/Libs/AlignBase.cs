/*
 * Base for named alignment values: it stores a name, its lower-case form, a short name and a
 * direction number, all fixed at construction and exposed through getters.
 */
using System;

namespace Libs
{
    public abstract class AlignBase
    {
        protected readonly string name;
        protected readonly string lowerCaseName;
        protected readonly string shortName;
        protected readonly int direction;

        protected AlignBase(string name, string shortName, int direction)
        {
            this.name = name;
            // A null name stays null, but its lower-case form becomes the empty string.
            this.lowerCaseName = name != null ? name.ToLower() : "";
            this.shortName = shortName;
            this.direction = direction;
        }

        public string getName()
        {
            return this.name;
        }
        public string getShortName()
        {
            return this.shortName;
        }
        public int getDirection()
        {
            return this.direction;
        }
        public string toString()
        {
            return this.getName();
        }
        public bool equals(string str)
        {
            // Upper-cases the argument before an exact comparison, so equals("left") matches a
            // name stored as "LEFT"; a null argument gives false.
            return str != null && this.name.Equals(str.ToUpper());
        }
    }
}
