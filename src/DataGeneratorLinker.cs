/*
 * Joins generators into one text under a header. add registers each generator and hands skip-to
 * page ids back to earlier ones. link walks the list so that each section's next placeholder
 * points at the first page id of the following section. toGen links once on first use and then
 * returns the cached result, so generators added afterwards are not included unless link is called
 * again.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DataGeneratorLinker : List<DataGenerator> {
    public const string HEADER = "[[LEEDOVOCA 1.0]]";
    private const long serialVersionUID = 1L;
    private string name;
    private string linked_string = null;

    public DataGeneratorLinker(string name) {
        this.name = name;
    }
        
    public string getName() {
        return name;
    }

    public bool link() {
        StringBuilder strb = new StringBuilder(HEADER + DataGenerator.lineSeparator + DataGenerator.lineSeparator);
        DataGenerator dg = null;
        DataGenerator last_dg = null;
        // Set only when more than one generator is present; with a single generator the last
        // placeholder stays in the text.
        DataGenerator last_dataGenerator = base.Count > 1 ? base[base.Count - 1] : null;
  
        // Each section is written once its successor is found, so its placeholders can use that
        // successor's first page id. Null entries are passed over.
        for (int i = 0; i < base.Count; i++) {
            dg = base[i];
            if (dg != null) {
                if (last_dg != null) {
                    strb.Append(last_dg.symbol2real(dg.getFirstPageid(), last_dg.getSkiptoPageid()));
                    strb.Append(DataGenerator.lineSeparator);
                }
                last_dg = dg;
            }
        }

        // The final section is appended exactly as generated, with its next and skip-to
        // placeholders left in place.
        if (last_dg != null) {
            strb.Append(last_dg.getGenstring());
        }
        linked_string = strb.ToString();

        if (last_dataGenerator != null) {
            linked_string = FlashXmlFunc.replaceAll(linked_string, "$PAGEID_LAST_SYMBOL$", last_dataGenerator.getFirstPageid());
        }
        return true;
    }

    public bool add(DataGenerator dataGenerator) {
        if (dataGenerator == null) {
            return false;
        }
        if (dataGenerator.getGenstring() == null) {
            dataGenerator.toGen();
        }
        // A new section holding a starred page id becomes the skip target for the run of earlier
        // sections that have none yet; the backward walk stops at the first one that already has a
        // target. For example, after A and B, adding C with "[entry.first.(x)*]" gives A and B
        // that id.
        string skipto_pageid = dataGenerator.findFirstSkiptoPageid();
        if (skipto_pageid != null) {
            for (int i = base.Count - 1; i >= 0; i--) {
                if (base[i].getSkiptoPageid() != null) {
                    break;
                }
                base[i].setSkiptoPageid(skipto_pageid);
            }
        }
        if (dataGenerator.getGenstring() != null) {
            base.Add(dataGenerator);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Re-adds every element through add, so skip-to ids are recomputed for this list. Returns true
    /// for any non-null linker, even if some elements were rejected.
    /// </summary>
    public bool add(DataGeneratorLinker dataGeneratorLinker) {
        if (dataGeneratorLinker == null) {
            return false;
        }
        for (int i = 0; i < dataGeneratorLinker.Count; i++) {
            add(dataGeneratorLinker[i]);
        }
        return true;
    }

    public string toString() {
        return toGen();
    }

    public string toGen() {
        if (linked_string == null && base.Count > 0) {
            link();
        }
        return linked_string;
    }
}
