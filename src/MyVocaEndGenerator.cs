public class MyVocaEndGenerator : DataGenerator {
    
    ///<inheritdoc/>
    public override string toGenInternal()
    {
        TagPage tagPage = new TagPage("myvoca_end");
        //Audio 는 기계음으로 나오니 들을 필요가 없다
        tagPage.add(new TagCommand("M"));
        
        
        // Only the machine-voice command is issued, so no sound is played here; the page moves on
        // by itself after the short delay.
        tagPage.add(new TagAutoNextPage(Conf1.PAGEID_NEXT_SYMBOL, 25));

        return new TagWriter(tagPage).toGen();
    }

    
}
