/*
 * Holds a list of sentences and a private list of images; getAnswerImage_forService maps the first
 * image through FlashXmlFunc.forService.
 */
using System.Collections.Generic;


public class Whoami
{
    public List<Sentence> sentences = new List<Sentence>();
    private List<Image> images = new List<Image>();

    public string toString()
    {
        return sentences + "/" + images;
    }

    /// <summary>
    /// Returns the same list instance, so callers that add to it change this object.
    /// </summary>
    public List<Image> getImages()
    {
        return this.images;
    }

    public string getAnswerImage_forService()
    {
        if (images != null && images.Count > 0)
        {
            return images[0].getImgUrl_forService();
        }

        return null;
    }
}
