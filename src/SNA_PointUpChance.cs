/*
 * Holds a right answer and its wrong answers for a synonym question.
 */
using System;

public class SNA_PointUpChance{

    public String rightAnswer;
    public OnlyWrongAnswers wrongAnswers;

	public String toString(){
        // With rightAnswer "A" and no wrong answers, this gives "A//".
        return (this.rightAnswer!=null?this.rightAnswer+"/":"")+this.wrongAnswers+"/";
	}   
}
