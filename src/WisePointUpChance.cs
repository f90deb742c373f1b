/*
 * Holds the wrong-answer texts for a wise-saying question.
 */
using System;
using System.Collections.Generic;

public class WisePointUpChance{
    public List<String> wrongAnswers;
	public String toString() {
        return this.wrongAnswers.ToString();
	}

	/// <summary>
	/// Appends to wrongAnswers as it stands, so a list must be assigned first.
	/// </summary>
	public void add(String obj){
        this.wrongAnswers.Add(obj);
        
	}
}
