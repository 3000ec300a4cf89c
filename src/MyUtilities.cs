/*
 * Static helpers that load a text resource into a fixed-width integer grid and recognize a texture
 * by a set of default property values.
 */
using System;
using UnityEngine;

public class MyUtilities
{
	static string fname = string.Empty;
	
    public static int[,] ParseFile( string filename, int arrayLength )
    {
		fname = filename; // hold it for debugging
        var textAsset = (TextAsset)Resources.Load( filename, typeof( TextAsset ) );
        return ParseFileData( textAsset.ToString(), arrayLength );
    }

    private static int[,] ParseFileData( string input, int arrayLength )
    {
        // Splitting on both CR and LF with empty entries removed drops blank lines and accepts
        // either line ending, so the grid has one row per non-empty line.
        string[] rows = input.Split( new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );
        int size = rows.Length;
        int[,] grid = new int[size, arrayLength];
        for ( int i = 0; i < size; i++ )
        {
            string data = rows[i];
            string[] values = data.Split( new char[] { '\t', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries );
            if ( values.Length != arrayLength )
                Debug.LogWarning( fname + " : Invalid csv[" + (i+1) + "] has = " + values.Length + " instead of " + arrayLength + " columns : " + data );
            // Extra values are ignored and missing ones keep the array default of 0; e.g.
            // arrayLength 3 with the row "1,x" logs a warning and yields 1, -1, 0.
            for ( int j = 0 ; j < Mathf.Min( values.Length, arrayLength ) ; j++ )
            {
				int value;
				if (int.TryParse(values[j], out value))
				{
					grid[i, j] = value;
				}
				else
				{
					grid[i, j] = -1; // - empty = error
				}
            }
        }

        return grid;
    }
    
    //http://answers.unity3d.com/questions/1130125/detecting-missing-textures-with-code.html
    public static bool isErrorImage( Texture tex )
    {
        // True only for a live texture with an empty name, 8x8 size, bilinear filtering, aniso
        // level 1, repeat wrap and zero mip bias.
        return tex && tex.name == string.Empty
            && tex.height == 8 && tex.width == 8
            && tex.filterMode == FilterMode.Bilinear
            && tex.anisoLevel == 1 && tex.wrapMode == TextureWrapMode.Repeat
            && tex.mipMapBias == 0;        
    }
}
