/*
 * Keeps an irregular verb's pronunciations in a list that is created only when it is first needed.
 */
using System;
using System.Collections.Generic;

public class IRV_pronunciations{
    /// <summary>
    /// Starts null; getSoundSize and toString treat null as empty, giving 0 and "".
    /// </summary>
    public List<IRV_pronunciation> IRV_pronunciation_List;
    public String toString() {
        return this.IRV_pronunciation_List==null?"":this.IRV_pronunciation_List.ToString();
    }
    	
    public int getSoundSize(){
        if(this.IRV_pronunciation_List == null) return 0;
        return this.IRV_pronunciation_List.Count;
    }

	public Boolean hasSound() {
        return this.getSoundSize()>0;
	}
	
	/// <summary>
	/// Creates the list on the first call and returns the same instance afterwards, so add works
	/// even before any list is assigned.
	/// </summary>
	public List<IRV_pronunciation> makePronuciationList(){
        if(this.IRV_pronunciation_List == null){
            this.IRV_pronunciation_List = new List<IRV_pronunciation>();
        }
        return this.IRV_pronunciation_List;
	}

	public void add(IRV_pronunciation irv_pronunciation){
        this.makePronuciationList().Add(irv_pronunciation);
	}
}
