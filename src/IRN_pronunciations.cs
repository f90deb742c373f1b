/*
 * Gathers an irregular noun's base-form pronunciation and a list of further pronunciations, and
 * counts them together.
 */
using System;
using System.Collections.Generic;

public class IRN_pronunciations{

    public IRN_INF_pronunciation IRN_INF_pronunciation;
    public List<IRN_pronunciation> IRN_pronunciation_List = new List<IRN_pronunciation>();


    public String toString(){
        return this.IRN_INF_pronunciation+"/"+this.IRN_pronunciation_List;
    }   

    public int getSoundSize(){
        // The base-form entry counts as one when present: a base entry plus two listed ones gives
        // 3, and no entries give 0.
        return (this.IRN_INF_pronunciation==null?0:1)+(this.IRN_pronunciation_List==null?0:this.IRN_pronunciation_List.Count);
	}

	public Boolean hasSound(){
        return this.getSoundSize()>0;
	}

	public void add(IRN_pronunciation obj){
        this.IRN_pronunciation_List.Add(obj);
        
    }

}
