/*
 * Declares surface-creation, resize and per-frame draw callbacks for a renderer.
 */
namespace Sdk
{
	public interface Renderer
	{
		void onSurfaceCreated();
		void onSurfaceChanged(int width, int height);
		void onDrawFrame();
	}
}
