/*
 * Describes a move to another page: the target page id, a delay and an optional target group name.
 * Only the page id is needed for isValid, and the shorter constructors set delay 0 and no group.
 */
using System;

    public class NextPage
    {
        private String pageid;
        private int delay;
        private String targetGroup;

        public String getPageid()
        {
            return pageid;
        }

        public void setPageid(String pageid)
        {
            this.pageid = pageid;
        }

        public int getDelay()
        {
            return delay;
        }

        public void setDelay(int delay)
        {
            this.delay = delay;
        }

        public String getTargetGroup()
        {
            return targetGroup;
        }

        /// <summary>
        /// True only when both stored fields are non-null and equal, by case-sensitive string
        /// comparison, to the given page id and group; a NextPage without a group never matches.
        /// </summary>
        public bool isTargetGroup(String pageid, String targetGroup)
        {
            return (this.pageid != null && this.pageid.Equals(pageid)
                    && this.targetGroup != null && this.targetGroup.Equals(targetGroup));
        }

        public void setTargetGroup(String targetGroup)
        {
            this.targetGroup = targetGroup;
        }

        public NextPage(String page) :
            this(page, 0, null)
        {
        }

        public NextPage(String pageid, int delay) :
            this(pageid, delay, null)
        {
        }

        public NextPage(String pageid, int delay, String targetGroup)
        {
            this.pageid = pageid;
            this.delay = delay;
            this.targetGroup = targetGroup;
        }

        public override String ToString()
        {
            return "NextPage [pageid=" + pageid +
               ", delay=" + delay + ", targetGroup=" + targetGroup + "]";
        }

        public bool isValid()
        {
            return pageid != null;
        }

        /// <summary>
        /// The copy holds the same three values; strings cannot be changed in place, so nothing
        /// mutable is shared.
        /// </summary>
        public NextPage clone()
        {
            return new NextPage(pageid, delay, targetGroup);
        }
    }
