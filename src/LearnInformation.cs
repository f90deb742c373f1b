/*
 * Carries everything a learning session needs: the menu item, course type, result course, epoint
 * and the screen that started it. isDemo defers to CourseType.IsDemo, and isCallingFromOutside is
 * true only for OUTLINK_DEMO.
 */
using UnityEngine;

//학습에 필요한 모든 정보를 제공해주게 될 것임.

public class LearnInformation
{
	public MenuItem menuItem;
	public CourseType courseType= CourseType.COURSE;
	private ResultCourse resultCourse;
	private Epoint epoint;
	private Screen screenLearnCaller;

	public LearnInformation(MenuItem menuItem, CourseType courseType, ResultCourse resultCourse, Epoint epoint, Screen screenLearnCaller)
	{
		this.menuItem=menuItem;
		this.courseType=courseType;
		this.resultCourse=resultCourse;
		this.epoint = epoint;
		this.screenLearnCaller=screenLearnCaller;
	}

	public ResultCourse getResultCourse(){
		return resultCourse;
	}

	public Epoint getEpoint(){
		return epoint;
	}

	public bool isDemo(){
		return courseType != null && courseType.IsDemo();
	}

	public bool isCallingFromOutside(){
		return courseType != null && courseType == CourseType.OUTLINK_DEMO;
	}

	public Screen getScreenLearnCaller(){
		return screenLearnCaller;
	}	

	public override string ToString ()
	{
		// A null resultCourse prints as "null", and the caller screen is added, by type name, only
		// when one is set.
		return "resultCourse="+((resultCourse!= null)?resultCourse.getWpart ().ToString ():"null")+", status=" + epoint + ", isDemo=" + isDemo ()+((screenLearnCaller!=null)?", screenLearnCaller="+screenLearnCaller.GetType().Name:"");
	}

}
