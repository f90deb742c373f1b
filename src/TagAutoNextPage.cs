/*
 * A tag that moves to a given page after a delay; the with-methods set a field and return the same
 * instance so calls can be chained.
 */
using System;

public class TagAutoNextPage : Tag
    {
        private String pageid;
        private int delay;

        public TagAutoNextPage(String pageid) :
            this(pageid, 0)
        {
        }

        public TagAutoNextPage(String pageid, int delay)
        {
            this.pageid = pageid;
            this.delay = delay;
        }

        /// <summary>
        /// Changes this instance rather than making a copy.
        /// </summary>
        public TagAutoNextPage withDelay(int delay){
            this.delay = delay;
            return this;
        }

        public String getPageid(){
            return pageid;
        }

        public int getDelay(){
            return delay;
        }

        public TagAutoNextPage withID(String ID){
            this.ID = ID;
            return this;
        }
        
        public override String ToString()
        {
            return "TagAutoNextPage [pageid=" + pageid +
               ", delay=" + delay + "]";
        }

        /// <summary>
        /// The copy gets the page id, delay, ID and bind ID; its layer and bind list start unset.
        /// </summary>
        public override object clone()
        {
            TagAutoNextPage t = new TagAutoNextPage(pageid, delay);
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
        /// The delay is not checked; only a non-null page id is required.
        /// </summary>
        public override bool isValid()
        {
            return (pageid != null);
        }
    }
