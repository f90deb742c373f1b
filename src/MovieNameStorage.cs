/*
 * Holds, as one shared singleton, the state of a single movie playback: the movie name, a stop
 * page name, whether playback finished, and any error text.
 */
using UnityEngine;
using Libs;

public class MovieNameStorage : Singleton<MovieNameStorage> {

	public const string MOVIE_VAR = "MOVIE";

	private string movieName;

	private string stopPageName;

	private bool playdone = false;

	private string error;

	// movieName movie이름, stopPageName 
	public void setMovieName(string movieName, string stopPageName){
		// Starting a new movie also clears playdone and error, so earlier results never carry
		// over; removeAll resets through this.
		this.movieName = movieName;
		this.stopPageName = stopPageName;
		this.playdone = false;
		this.error = null;
	}

	public void removeAll(){
		this.setMovieName(null, null);
	}

	public string getMovieName(){
		return movieName;
	}

	public string getStopPageName(){
		return this.stopPageName;
	}

	public void setPlaydone(bool b){
		this.playdone = b;
	}

	public bool getPlaydone(){
		return this.playdone;
	}

	public void setError(string error){
		this.error = error;
	}

	public string getError(){
		return this.error;
	}

	public bool hasError(){
		return error != null;
	}
}
