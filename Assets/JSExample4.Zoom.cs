public partial class JSExample4
{
	public float zoomSpeed;
	public float zoomMin;
	public float zoomMax;
}
