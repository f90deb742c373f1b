/*
 * A tag grouping page settings: an alert message, an automatic page-pass rule, an auto-pile flag
 * and a list of IDs to delete. The toast accessors read and write the same field as the alert
 * ones, and clone copies each part into a new instance.
 */
using System;
using System.Collections.Generic;

    public class TagConfig : Tag
    {
        private TextTitle alert;
        private AutoPassPage autoPassPage;
        private bool autoPile;
        /// <summary>
        /// Starts empty; addDelete appends without checking for duplicates, so the same ID can
        /// appear twice.
        /// </summary>
        private List<String> delete_list = new List<String>(3);

        public TagConfig()
        {
        }

        public void setAutoPassPage(AutoPassPage autoPassPage)
        {
            this.autoPassPage = autoPassPage;
        }

        /// <summary>
        /// Wraps the page string and condition in a new AutoPassPage, replacing any earlier one.
        /// </summary>
        public void setAutoPassPage(String autoPassPage, Condition condition)
        {
            setAutoPassPage(new AutoPassPage(autoPassPage, condition));
        }

        /// <summary>
        /// Does what the setter does but returns this same instance so calls can be chained.
        /// </summary>
        public TagConfig withAutoPassPage(String autoPassPage, Condition condition)
        {
            setAutoPassPage(new AutoPassPage(autoPassPage, condition));
            return this;
        }

        public AutoPassPage getAutoPassPage()
        {
            return autoPassPage;
        }

        public void setAutoPile(bool b)
        {
            autoPile = b;
        }

        public bool isAutoPile(){
            return autoPile;
        }

        /// <summary>
        /// Toast and alert are one field, so setting a toast replaces the alert.
        /// </summary>
        public TextTitle getToast()
        {
            return getAlert();
        }

        public void setToast(TextTitle toast)
        {
            setAlert(toast);
        }

        public TextTitle getAlert()
        {
            return alert;
        }

        public void setAlert(TextTitle alert)
        {
            this.alert = alert;
        }

        public void addDelete(String id)
        {
            delete_list.Add(id);
        }

        public List<String> getDeleteList() {
            return delete_list;
        }

        /// <summary>
        /// Keeps the given list itself, so later changes made through either reference are seen by
        /// both.
        /// </summary>
        public void setDeleteList(List<String> delete_list) {
            this.delete_list = delete_list;
        }
        
        public override String ToString()
        {
            return "TagConfig [alert=" + (alert != null ? alert.ToString() : null) +
               ", autoPassPage=" + (autoPassPage != null ? autoPassPage.ToString() : null) +
               ", autoPile=" + autoPile + ", delete_list=" + (delete_list != null ? delete_list.ToString() : null) + "]";
        }

        public override object clone()
        {
            TagConfig t = new TagConfig();
            if (ID != null)
            {
                t.setID(ID);
            }
            if (bindID != null)
            {
                t.setBindID(bindID);
            }
            // Alert and page-pass rule are copied through their own clone methods, and the IDs to
            // delete go into the new tag's own list; layer and bind list are not copied.
            if (alert != null)
            {
                t.setAlert(alert.clone());
            }
            if (autoPassPage != null)
            {
                t.setAutoPassPage(autoPassPage.clone());
            }
            t.setAutoPile(autoPile);
            if (delete_list != null)
            {
                foreach (String str in delete_list)
                {
                    t.addDelete(str);
                }
            }
            return t;
        }

        public override bool isValid()
        {
            return true;
        }
    }
