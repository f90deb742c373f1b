using System;

/**
 * A class that handles intormation about point up chance.
 */
public class Stories2PointUpChance{
	public String question;
	public String rightAnswer;
	public String wrongAnswer;
	public  String toString(){
        // A null right answer is skipped together with its slash.
        return this.question+"/"+(this.rightAnswer!=null?this.rightAnswer+"/":"")+this.wrongAnswer;
	}
}
