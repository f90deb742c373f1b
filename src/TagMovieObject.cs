/*
 * Shows a movie tag on a page and ties the move to the next page to the end of its playback. Init
 * places the object at the player's next location. Only when the URL ends in .mp4 (any case) and
 * the tag has a media next page, it records the movie name, fetches the video, prepares it and
 * starts an AudioPlayDelayEffect that reports back here. When that effect stops, onEffectStop
 * starts a TimerEffect with the next page delay. When the timer stops, the next page is handed to
 * TagPlayer as NextPageInfo.
 */
using System;
using UnityEngine;

class TagMovieObject : TagObject, JEffectListener {

	public const string TAG = "TagMovieObj";

	private TagMovie tagMovie;
	private string pageName;
	private bool movieCalled = false;

	public override Tag getTag()
	{
		return tagMovie;
	}

	public override void release()
	{
		lock (lockObject) {
			base.release ();
			// Cleared inside the same lock that loadResources takes. The callback in Init captured
			// the parameter, not this field, so it keeps its own reference.
			tagMovie = null;
		}
	}

	public TagMovieObject Init ( TagMovie tagMovie, string pageName, DateTime pageStartTime ) {

		this.tagMovie = tagMovie;
		this.pageName = pageName;

		bool isDebugScreen = AppConfig.IS_DEBUG_SCREEN;

		setVirtualLocation( TagPlayer.getInstance().getNextLocation() );

		string url = this.tagMovie.getUrl();
		bool isVideo = url != null && url.ToLower().EndsWith(".mp4");


		// For any other URL, or with no next page, the object is placed but gets no video or
		// effects.
		if (isVideo && this.tagMovie.getMediaNextPage() != null) {
			Singleton<MovieNameStorage>.Instance.setMovieName (url, this.tagMovie.getMediaNextPage ().getPageid ());

			Scenegleton<ResManager>.Instance.getVideo(url, (string path)=>{

				if (path != null) {
					Scenegleton<VideoManager>.Instance.Prepare (path);
					Singleton<EffectManager>.Instance.AddEffect<AudioPlayDelayEffect>( gameObject ).Init(url, path, tagMovie.getDelay_Start(), isVideo, "MOVIE", Singleton<MovieNameStorage>.Instance.getMovieName () ).withListener(this);
				}

			});
		}

		return this;
	}


	public TagMovie getTagMovie ()
	{
		return tagMovie;
	}

	public override string ToString()
	{
		if (tagMovie == null) {
			return null;
		}
		return this.tagMovie.toString();
	}


	public bool onEffectStop(JEffect effect, string command)
	{
		if ( effect is AudioPlayDelayEffect ) {
			processStopNextPage ();
		} else if (effect is TimerEffect) {
			if (tagMovie.getMediaNextPage() != null) {
				TagPlayer.getInstance().setNextPageInfo(new NextPageInfo(tagMovie.getMediaNextPage(), true));
			}
		}
		return false;
	}

	public void processStopNextPage()
	{
		Log.d("main", "processStopNextPage()=" + tagMovie.getMediaNextPage ());
		if (tagMovie.getMediaNextPage () != null) {
			Singleton<EffectManager>.Instance.AddEffect<TimerEffect>( gameObject ).Init(tagMovie.getMediaNextPage_delay()).withListener(this);
		}
	}

	public override void loadResources()
	{
		lock (lockObject) {
			bool useVideoPreload = AppConfig.USE_PRELOAD_VIDEO;

		}
	}

    public override string pickID()
    {
        return tagMovie.getID();
    }

    public override int pickLayer()
    {
        if (tagMovie.getLayer() == null)
        {
            return 0; // 기본 레이어
        }
        return tagMovie.getLayer().getLayerNum().Value;
    }
}
