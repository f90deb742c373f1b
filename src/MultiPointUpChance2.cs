/*
 * Holds one question with one right and one wrong answer, all as text.
 */
using System;

public class MultiPointUpChance2{
    public String question;
	public String rightAnswer;
	public String wrongAnswer;
	public String toString() {
		return this.question+"/"+this.rightAnswer+"/"+this.wrongAnswer;
	}
}
