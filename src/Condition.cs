/// <summary>
/// Holds one comparison: a variable name, a ConditionSign and a value string. It is valid only when
/// both the name and the sign are set. ToString joins the parts with no spaces, for example
/// "score&gt;=80". clone keeps the same sign instance.
/// </summary>
public class Condition {
	
	private string varname;
	private ConditionSign sign;
	private string value;
	
	public string getVarname() {
		return varname;
	}

	public void setVarname(string varname) {
		this.varname = varname;
	}


	public ConditionSign getSign() {
		return sign;
	}

	public void setSign(ConditionSign sign) {
		this.sign = sign;
	}

	public string getValue() {
		return value;
	}

	public void setValue(string value) {
		this.value = value;
	}

	public Condition(string varname, ConditionSign sign, string value){
		this.varname = varname;
		this.sign = sign;
		this.value = value;
	}

	public bool isValid() {
		return varname != null && sign != null;
	}

	public override string ToString() {
		return varname + sign?.ToString() + value;
	}

	public Condition clone() {
		return new Condition(varname, sign, value);
	}
}
