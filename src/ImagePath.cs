/*
 * Describes an image by path plus optional motion and frame numbers, read from comma-separated
 * text such as "a.png,2,5" by make and written back by toGen. setPath tidies the path on every
 * assignment, including during construction.
 */
using System;

    public class ImagePath
    {
        private String path;
        private int motion;
        private int frame;
        public const String MOTION_DEL = ",";

        public ImagePath(String path) :
            this(path, 0, 0)
        {
        }

        public ImagePath(String path, int motion, int frame)
        {
            setPath(path);
            setMotion(motion);
            setFrame(frame);
        }

        public String getPath()
        {
            return path;
        }

        public void setPath(String path)
        {
            if (path == null)
            {
                this.path = path;
            }
            else
            {
                // A path beginning with "/tongtrans" loses that leading slash; Replace acts on
                // every occurrence, so any later "/tongtrans" in the same path changes too.
                path = path.Trim();
                this.path = (path.IndexOf("/tongtrans") == 0) ? path.Replace("/tongtrans", "tongtrans") : path;
            }
        }

        public int getMotion()
        {
            return motion;
        }

        public void setMotion(int motion)
        {
            this.motion = motion;
        }

        public int getFrame()
        {
            return frame;
        }

        public void setFrame(int frame)
        {
            this.frame = frame;
        }

        /// <summary>
        /// Motion and frame are left out of the text when they are zero or below.
        /// </summary>
        public override String ToString()
        {
            return "ImagePath [path=" + path
                    + ((motion > 0) ? ", motion=" + motion : "")
                    + ((frame > 0) ? ", frame=" + frame : "") + "]";
        }

        /// <summary>
        /// Motion is written when it or the frame is above zero, and frame only when above zero,
        /// so "a.png,0,3" is written back as "a.png,0,3" and reads back as frame 3.
        /// </summary>
        public String toGen()
        {
            return path
                + ((motion > 0 || frame > 0) ? "," + motion : "")
                + ((frame > 0) ? "," + frame : "");
        }

        public ImagePath clone()
        {
            return new ImagePath(path, motion, frame);
        }

        /// <summary>
        /// "a.png" keeps motion and frame at 0, "a.png,2" sets motion 2, and "a.png,2,5" also sets
        /// frame 5; parts after the third are ignored and any part that fails to parse counts as 0.
        /// </summary>
        public static ImagePath make(String path1)
        {
            String[] lst = path1.Split(",".ToCharArray());
            int motion = 0;
            int frame = 0;
            if (lst.Length == 2)
            {
                path1 = lst[0];
                motion = parseInt(lst[1], 0);
            }
            else if (lst.Length >= 3)
            {
                path1 = lst[0];
                motion = parseInt(lst[1], 0);

                frame = parseInt(lst[2], 0);

            }

            return new ImagePath(path1, motion, frame);
        }

        /// <summary>
        /// Returns def when str is null or not an integer; surrounding spaces are allowed, so " 3"
        /// reads as 3.
        /// </summary>
        private static int parseInt(String str, int def)
        {
            int value = def;
            try
            {
                if (str != null)
                {
                    value = int.Parse(str.Trim());
                }
            }
            catch (FormatException)
            {
            }
            return value;
        }
    };
