/// <summary>
/// Holds an optional layer number; isValid is true only for a value above zero, since comparing
/// null with zero gives false.
/// </summary>
public class Layer
{
    int? layerNum;

    public Layer(int? layerNum)
    {
        setLayerNum(layerNum);
    }

    public int? getLayerNum()
    {
        return layerNum;
    }

    public void setLayerNum(int? layerNum)
    {
        this.layerNum = layerNum;
    }

    public bool isValid()
    {
        return layerNum > 0;
    }

    public Layer clone()
    {
        return new Layer(this.layerNum);
    }
}
