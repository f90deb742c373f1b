/*
 * Holds lists of question texts and wrong answers for a multi-meaning point-up question.
 */
using System;
using System.Collections.Generic;

public class MultiPointUpChance{
    public List<String> questions;
    public List<String> wrongAnswers;
	public String toString(){
        return this.questions+"/"+this.wrongAnswers;
	}
}
