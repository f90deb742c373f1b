/// <summary>
/// Base for P06Word, P07Word and P08Word, holding their shared nullable entidx.
/// </summary>
public class Word { 
	public int? entidx; 

	public Word() {
	}
}
