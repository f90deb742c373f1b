/// <summary>
/// Pairs a page id with an optional Condition. The object is valid whenever pageid is non-null,
/// with or without a condition. clone also clones the Condition, so changing the copy's condition
/// does not touch the original.
/// </summary>
public class AutoPassPage {
	
	private string pageid;
	private Condition condition;
	
	public string getPageid() {
		return pageid;
	}

	public void setPageid(string pageid) {
		this.pageid = pageid;
	}

	public Condition getCondition() {
		return condition;
	}
	public void setCondition(Condition condition) {
		this.condition = condition;
	}

	public AutoPassPage(string page) : this(page, null) {		
	}

	public AutoPassPage(string pageid, Condition condition) {
		this.pageid = pageid;
		this.condition = condition;
	}

	public override string ToString() {
		return "AutoPassPage [pageid=" + pageid 
				+ (condition != null ? ", condition=" + condition.ToString() : "")
                + "]";
	}

	public bool isValid() {
		return pageid != null;
	}

	public AutoPassPage clone() {
		return new AutoPassPage(pageid, (condition != null ? condition.clone() : null));
	}
}
