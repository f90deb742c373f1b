/*
 * Holds a login result (the response header plus member number, email, name, nickname and a list
 * of plans) and answers plan queries against that list. The header is required, and the short
 * constructor keeps only it and leaves every user field null. hasPlan treats a plan named "ALL" as
 * covering any name, and getPlansName joins the Wwwplan labels of the plans it recognizes.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 로그인 결과
/// </summary>
public class ResultLoginDorlebex : ResultLogin {
	private ResultHeader header;
	private int? member;
	private string email;
	private string name;
	private string nickName;
	private List<Plan> plans;
	private string fullName;

	public ResultLoginDorlebex(ResultHeader header) : this(header,
		null, null, null, null, null) {
	}

	public ResultLoginDorlebex(ResultHeader header, int? member, string email, string name,
		string nickName, List<Plan> plans) {
		// Every status accessor forwards to the header, so a null header is rejected at once.
		if (header == null) {
			throw new ArgumentException("header is null");
		}
		this.header = header;

		this.member = member;
		this.email = email;
		this.name = name;
		this.nickName = nickName;
		this.plans = plans;

		// Built once at construction, so later changes do not reach it; with null name and email
		// it is "()".
		fullName = this.name + "(" + this.email + ")";
	}

	public bool isSucc() {
		return header.isSucc ();
	}

	public string getCode() {
		return header.getCode ();
	}

	public string getMessage() {
		return header.getMessage();
	}

	public int? getMember() {
		return member;
	}

	public string getEmail() {
		return email;
	}

	public string getName() {
		return name;
	}

	public string getNickName() {
		return nickName;
	}

	public List<Plan> getPlans() {
		return plans;
	}
		
	/// <summary>
	/// Returns null when there are no plans. Null items and names for which Wwwplan.get gives null
	/// are skipped, and the separator goes only between labels, so labels A and B with ", " give
	/// "A, B".
	/// </summary>
	public string getPlansName(string adding) {
		if (plans == null) {
			return null;
		}
		System.Text.StringBuilder builder = new System.Text.StringBuilder ();
		foreach(Plan item in plans) {
			if (item == null) {
				continue;
			}
			Wwwplan wwwplan = Wwwplan.get(item.getName());
			if (wwwplan == null) {
				continue;
			}
			if (!builder.ToString ().Equals ("")) {
				builder.Append (adding);
			}
			builder.Append (wwwplan.getLabel ());
		}
		return builder.ToString ();
	}

	/// <summary>
	/// Returns false for a null name or an empty list; otherwise returns true if any plan is named
	/// "ALL" or matches the name exactly.
	/// </summary>
	public bool hasPlan(string name) {
		if (plans == null || plans.Count == 0 || name == null) {
			return false;
		}
		if (hasAllPlan ()) {
			return true;
		}
		foreach(Plan item in plans) {
			if ((item != null) && (item.getName() != null) && item.getName().Equals(name)) {
				return true;
			}
		}
		return false;
	}

	public bool hasAllPlan() {
		if (plans == null || plans.Count == 0) {
			return false;
		}
		foreach(Plan item in plans) {
			if ((item != null) && (item.getName() != null) && item.getName().Equals("ALL")) {
				return true;
			}
		}
		return false;
	}

	public string getFullName() {
		return fullName;
	}

	public string toString() {
		return header.toString() + ", member=" + member + ", email=" + email + ", name=" + name + ", nickname=" + nickName;
	}

	/// <summary>
	/// Returns the same value as getMember.
	/// </summary>
	public int? getUseridx() {
		return member;
	}

	public string getOrgName() {
		return null;
	}
}
