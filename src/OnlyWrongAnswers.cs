/*
 * Collects wrong-answer texts in order; Add appends without removing duplicates.
 */
using System;
using System.Collections.Generic;

public class OnlyWrongAnswers{
    public List<String> WENs = new List<String>();
	public String toString(){
        return this.WENs.ToString();
	}
	public void Add(String WEN){
        this.WENs.Add(WEN);
	}
}
