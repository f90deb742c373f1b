/*
 * Resolves an image path into a sprite result and uses it to set up the button. getJSpriteResult
 * sorts the path into empty, invalid, URL, package-folder or asset cases, and setButtonAll maps
 * that result onto the supplied sprites.
 */
using UnityEngine;
using System;

/**
 이미지를 버튼으로 출력하는 객체
 
 인터넷으로 이미지를 다운로드 받을 수 있습니다.
 */
public class ImageButtonObjectNW : ImageButtonObject{
    /// <summary>
    /// Returns null both for a parsed URL and for a path starting with '/', so callers treat null
    /// as no sprite. Only other relative paths are loaded from app assets.
    /// </summary>
    protected JSpriteResult getJSpriteResult(string path, Libs.PathParser pathParser){
        // A null path stays null and yields an empty result rather than an error.
        path = path != null ? path.Trim() : path;
        
        if(path == null){
            return JSpriteResult.makeEmpty();
        }
        
        Uri url = null;
        try{
            url = pathParser.parseURL(path);
        }catch(System.UriFormatException e) {
            print(e.StackTrace);
            return JSpriteResult.makeError("url is invalid");
        }
        
        if(url != null){
            return null;
        }else if(path.StartsWith ("/")){
            Log.d(TAG, "image << package folder.");
            return null;
            //through package folder.
        }else{
            Log.d(TAG, "image << app assets.");
            return JSpriteResult.makeOkOrError(JSprite.makeFromAssets (gameObject, path));
        }
    }
    
    public bool setButtonAll(string path, Libs.PathParser pathParser, long delay, int object_layer, float x, float y, JSprite backgroundSprite, JSprite loadingSprite, JSprite errorSprite){
        JSprite sprite = null;
        
        JSpriteResult result = getJSpriteResult(path, pathParser);
        
        // An error result shows errorSprite through setButton at the given layer and position and
        // returns true; other results reach the false return.
        if(result != null && result.isError()){
            sprite = errorSprite;
        }else if(result != null && result.isDownAsync()){
            // The download case only checks that the untrimmed path parses as a Uri, and logs when
            // it does not.
            try {
                new Uri(path);
            }
            catch (UriFormatException) {
                Log.e(TAG, "url is not valid[" + path + "]"); 
            }
        }
        
        if(sprite != null){
            setButton(sprite, 2, object_layer, x, y, 0);
            return true;
        }
        Log.d(TAG, "sprite is null.");
        return false;    
    }
    
    
    public void stopDownloadCalling(){}
}
