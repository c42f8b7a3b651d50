/*
 * Draws one texture on a four-vertex quad built in code. The quad uses the texture's pixel size,
 * or a custom size, as local units. It is placed so that the point chosen by adjust lies at the
 * object's origin. The material is created once with an alpha-blended mobile particle shader.
 * Ticking updateOnceInEditor rebuilds the mesh in the editor through OnDrawGizmos.
 */
using UnityEngine; 
 
[ RequireComponent( typeof( MeshFilter ) )] 
[ RequireComponent( typeof( MeshRenderer ) )] 
public class GImage : MonoBehaviour { 
 
    /// <summary>
    /// An inspector switch: OnDrawGizmos rebuilds once and then clears it.
    /// </summary>
    public bool updateOnceInEditor; 
 
    private MeshFilter meshFilter; 
    private MeshRenderer meshRenderer; 
	
	/// <summary>
	/// Set by updateMesh from the texture; it stays 0 until an image has been applied.
	/// </summary>
	private float imageWidth;
	private float imageHeight;
	
	/// <summary>
	/// Picks which point of the quad sits at the local origin.
	/// </summary>
	public Adjust adjust = Adjust.CenterMiddle;
	public enum Adjust{LeftTop, CenterTop, RightTop, LeftMiddle, CenterMiddle, RightMiddle, LeftBottom, CenterBottom, RightBottom}
	
	public Texture2D image;
	/// <summary>
	/// When set, customWidth and customHeight replace the texture size, both for the mesh and for
	/// getWidth and getHeight.
	/// </summary>
	public bool customSize;
	public float customWidth;
	public float customHeight;
	
    public void Start () { 
		setImage(image);
    } 

	/// <summary>
	/// With a null image the field is cleared, but the previous mesh and material stay as they
	/// were.
	/// </summary>
	public void setImage(Texture2D image)
	{
		this.image = image;
		updateMesh(); 
	}
	
	public Texture2D getImage(){
		return image;
	
	}
	
	public float getWidth(){
		return customSize? customWidth:imageWidth; 
	} 

	public float getHeight(){
		return customSize? customHeight:imageHeight; 
	}
 
    public void OnDrawGizmos () { 
		if( updateOnceInEditor ){ 
			setImage(image);
			updateOnceInEditor = false; 
		} 
    } 
 
 
    private void updateMesh() { 
		if(image == null)
			return; 
		// render() creates the material on first use, so the texture always goes onto this
		// component's own material.
		render().material.mainTexture = image;
		
		imageWidth = render().material.mainTexture.width;
		imageHeight = render().material.mainTexture.height;
		
		// Example: a 256 by 128 texture gives a quad 256 units wide and 128 units high unless
		// customSize is on.
		float w = customSize? customWidth : imageWidth;
        float h = customSize? customHeight : imageHeight;

        Vector3[] vertices = new Vector3[4]; 
        Vector2[] uv = new Vector2[4]; 
        Color[] colors = new Color[4]; 
        int[] triangles = new int[ 6 ]; 
		// Vertex 0 is top-left, 1 bottom-left, 2 bottom-right and 3 top-right. Triangles 0-3-1 and
		// 3-2-1 wind clockwise when seen from negative z, which Unity draws as front faces.
		triangles[0] = 0;
        triangles[1] = 3;
        triangles[2] = 1;
        triangles[3] = 3;
        triangles[4] = 2;
        triangles[5] = 1;
		
		// Each case shifts the same rectangle. Example: CenterMiddle with w 200 and h 100 gives
		// corners (-100,50), (-100,-50), (100,-50) and (100,50). LeftTop instead spans x from 0 to
		// w and y from -h to 0.
		switch(adjust)
		{
		case Adjust.LeftTop:
	        vertices[0] = new Vector3( -w * 0, h * 0, 0.0f );// 0,0 
	        vertices[1] = new Vector3( -w * 0, -h * 1, 0.0f );// 0,1 
	        vertices[2] = new Vector3( w * 1, -h * 1, 0.0f );// 1,1 
	        vertices[3] = new Vector3( w * 1, h * 0, 0.0f );// 1,0 
			break;
		case Adjust.CenterTop:
	        vertices[0] = new Vector3( -w * 0.5f, h * 0, 0.0f );// 0,0 
	        vertices[1] = new Vector3( -w * 0.5f, -h * 1, 0.0f );// 0,1 
	        vertices[2] = new Vector3( w * 0.5f, -h * 1, 0.0f );// 1,1 
	        vertices[3] = new Vector3( w * 0.5f, h * 0, 0.0f );// 1,0 
			break;
		case Adjust.RightTop:
	        vertices[0] = new Vector3( -w * 1, h * 0, 0.0f );// 0,0 
	        vertices[1] = new Vector3( -w * 1, -h * 1, 0.0f );// 0,1 
	        vertices[2] = new Vector3( w * 0, -h * 1, 0.0f );// 1,1 
	        vertices[3] = new Vector3( w * 0, h * 0, 0.0f );// 1,0 
			break;
		
		
		case Adjust.LeftMiddle:
	        vertices[0] = new Vector3( -w * 0, h * 0.5f, 0.0f );// 0,0 
	        vertices[1] = new Vector3( -w * 0, -h * 0.5f, 0.0f );// 0,1 
	        vertices[2] = new Vector3( w * 1, -h * 0.5f, 0.0f );// 1,1 
	        vertices[3] = new Vector3( w * 1, h * 0.5f, 0.0f );// 1,0 
			break;
		case Adjust.CenterMiddle:
	        vertices[0] = new Vector3( -w * 0.5f, h * 0.5f, 0.0f );// 0,0 
	        vertices[1] = new Vector3( -w * 0.5f, -h * 0.5f, 0.0f );// 0,1 
	        vertices[2] = new Vector3( w * 0.5f, -h * 0.5f, 0.0f );// 1,1 
	        vertices[3] = new Vector3( w * 0.5f, h * 0.5f, 0.0f );// 1,0 
			break;
		case Adjust.RightMiddle:
	        vertices[0] = new Vector3( -w * 1, h * 0.5f, 0.0f );// 0,0 
	        vertices[1] = new Vector3( -w * 1, -h * 0.5f, 0.0f );// 0,1 
	        vertices[2] = new Vector3( w * 0, -h * 0.5f, 0.0f );// 1,1 
	        vertices[3] = new Vector3( w * 0, h * 0.5f, 0.0f );// 1,0 
			break;
		
		
		case Adjust.LeftBottom:
	        vertices[0] = new Vector3( -w * 0, h * 1, 0.0f );// 0,0 
	        vertices[1] = new Vector3( -w * 0, -h * 0, 0.0f );// 0,1 
	        vertices[2] = new Vector3( w * 1, -h * 0, 0.0f );// 1,1 
	        vertices[3] = new Vector3( w * 1, h * 1, 0.0f );// 1,0 
			break;
		case Adjust.CenterBottom:
	        vertices[0] = new Vector3( -w * 0.5f, h * 1, 0.0f );// 0,0 
	        vertices[1] = new Vector3( -w * 0.5f, -h * 0, 0.0f );// 0,1 
	        vertices[2] = new Vector3( w * 0.5f, -h * 0, 0.0f );// 1,1 
	        vertices[3] = new Vector3( w * 0.5f, h * 1, 0.0f );// 1,0 
			break;
		case Adjust.RightBottom:
	        vertices[0] = new Vector3( -w * 1, h * 1, 0.0f );// 0,0 
	        vertices[1] = new Vector3( -w * 1, -h * 0, 0.0f );// 0,1 
	        vertices[2] = new Vector3( w * 0, -h * 0, 0.0f );// 1,1 
	        vertices[3] = new Vector3( w * 0, h * 1, 0.0f );// 1,0 
			break;
		}
        // V is 1 at the top vertices, so the texture appears upright.
        uv[0] = new Vector2( 0.0f, 1.0f );// 0,0 
        uv[1] = new Vector2( 0.0f, 0.0f );// 0,1 
        uv[2] = new Vector2( 1.0f, 0.0f );// 1,1 
        uv[3] = new Vector2( 1.0f, 1.0f );// 1,0 
        // White vertex colours keep the texture's own colours under the shader.
        colors[0] = Color.white;// 0,0 
        colors[1] = Color.white;// 0,1 
        colors[2] = Color.white;// 1,1 
        colors[3] = Color.white;// 1,0 
 
        Mesh mesh = filter().mesh; 
        // Clearing first lets the new arrays be assigned without clashing with the old triangle
        // data.
        mesh.Clear(); 
 
        mesh.vertices = vertices; 
        mesh.uv = uv; 
        mesh.colors = colors; 
        mesh.triangles = triangles; 
 
        // Bounds follow the new size, so culling uses the current quad.
        mesh.RecalculateBounds(); 
        mesh.RecalculateNormals(); 
 
    } 
 
    private MeshFilter filter() { 
        if ( meshFilter == null ) { 
            meshFilter = ( MeshFilter ) GetComponent( typeof( MeshFilter ) ); 
            // A new Mesh is made once per component, and later rebuilds reuse it.
            meshFilter.mesh = new Mesh(); 
        } 
        return meshFilter; 
    } 
 
    private MeshRenderer render() { 
        if ( meshRenderer == null ) { 
            meshRenderer = ( MeshRenderer ) GetComponent( typeof( MeshRenderer ) ); 
            // Shader.Find only finds shaders that are included in the build.
            meshRenderer.material = new Material(Shader.Find("Mobile/Particles/Alpha Blended")); 
        } 
        return meshRenderer; 
    } 
 
} 
