// Stand-in for Unity's value types, art, sound, input, physics and stored settings: no device behind any of them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float theX, float theY)
        {
            x=theX; y=theY;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero=new Vector3(0,0,0);
        public Vector3(float theX, float theY, float theZ)
        {
            x=theX; y=theY; z=theZ;
        }
        public static Vector3 operator+(Vector3 theLeft, Vector3 theRight)
        {
            return new Vector3(theLeft.x+theRight.x,theLeft.y+theRight.y,theLeft.z+theRight.z);
        }
        public static implicit operator Vector2(Vector3 theValue)
        {
            return new Vector2(theValue.x,theValue.y);
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float theX, float theY, float theZ, float theW)
        {
            x=theX; y=theY; z=theZ; w=theW;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float theX, float theY, float theWidth, float theHeight)
        {
            x=theX; y=theY; width=theWidth; height=theHeight;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float theR, float theG, float theB, float theA)
        {
            r=theR; g=theG; b=theB; a=theA;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte theR, byte theG, byte theB, byte theA)
        {
            r=theR; g=theG; b=theB; a=theA;
        }
        public static implicit operator Color(Color32 theValue)
        {
            return new Color(theValue.r/255f,theValue.g/255f,theValue.b/255f,theValue.a/255f);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float theValue)
        {
            return (int)Math.Round(theValue);
        }
    }

    public static class Random
    {
        static System.Random itsSource=new System.Random();
        public static int Range(int theMin, int theMax)
        {
            return itsSource.Next(theMin,theMax);
        }
    }

    // Kept as key=value lines in a file of the current folder, so a value outlives the run.
    public static class PlayerPrefs
    {
        const string itsFile="PlayerPrefs.txt";
        public static int GetInt(string theKey, int theDefault)
        {
            if (File.Exists(itsFile))
                foreach (string theLine in File.ReadAllLines(itsFile))
                    if (theLine.StartsWith(theKey+"="))
                        return int.Parse(theLine.Substring(theKey.Length+1),CultureInfo.InvariantCulture);
            return theDefault;
        }
        public static void SetInt(string theKey, int theValue)
        {
            List<string> theLines=new List<string>();
            if (File.Exists(itsFile))
                theLines.AddRange(File.ReadAllLines(itsFile));
            theLines.RemoveAll(theLine => theLine.StartsWith(theKey+"="));
            theLines.Add(theKey+"="+theValue.ToString(CultureInfo.InvariantCulture));
            // Rewrites the file on every call, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(itsFile,theLines);
        }
    }

    // The player sets the pointer and a button's change; a change lasts one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool[] itsDown=new bool[3], itsUp=new bool[3];
        public static bool GetMouseButtonDown(int theButton)
        {
            return itsDown[theButton];
        }
        public static bool GetMouseButtonUp(int theButton)
        {
            return itsUp[theButton];
        }
        // Stand-in only: button theButton goes down (or up) in the next frame.
        public static void SetMouseButton(int theButton, bool theDown)
        {
            (theDown ? itsDown : itsUp)[theButton]=true;
        }
        internal static void EndFrame()
        {
            Array.Clear(itsDown);
            Array.Clear(itsUp);
        }
    }

    // No camera is modelled: screen points are world points.
    public class Camera
    {
        public static Camera main=new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 thePoint)
        {
            return thePoint;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        internal static List<BoxCollider2D> itsAll=new List<BoxCollider2D>();
        public Vector2 size=new Vector2(1,1);
        public BoxCollider2D()
        {
            itsAll.Add(this);
        }
    }

    public static class Physics2D
    {
        // The front-most (lowest z) active box that holds the point.
        public static Collider2D OverlapPoint(Vector2 thePoint)
        {
            BoxCollider2D theFound=null;
            foreach (BoxCollider2D theBox in BoxCollider2D.itsAll)
            {
                Vector3 theCentre=theBox.transform.position;
                // Box offset, rotation and scale are ignored here, unlike Unity; on equal z the
                // box created first wins.
                if (theBox && theBox.enabled && theBox.gameObject.activeInHierarchy &&
                    Math.Abs(thePoint.x-theCentre.x)<=theBox.size.x/2 && Math.Abs(thePoint.y-theCentre.y)<=theBox.size.y/2 &&
                    (theFound==null || theCentre.z<theFound.transform.position.z))
                    theFound=theBox;
            }
            return theFound;
        }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored, so this texture has no size or pixels.
        /// </summary>
        public Texture2D(int theWidth, int theHeight)
        {
        }
    }

    public enum SpriteMeshType
    {
        FullRect
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType)
        {
            // Pivot, pixels per unit and border are dropped; only the texture and rect are kept.
            return new Sprite { texture=theTexture, rect=theRect };
        }
        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder)
        {
            return Create(theTexture,theRect,thePivot,thePixelsPerUnit,theExtrude,theMeshType);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color=new Color(1,1,1,1);
        public Vector2 size;
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string theName, int theLengthSamples, int theChannels, int theFrequency, bool theStream)
        {
            // Only the name is kept; the clip has no samples or length.
            return new AudioClip { name=theName };
        }
    }

    // No speaker: each sound is written as a line.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip theClip, float theVolume)
        {
            Console.WriteLine("sound: "+theClip.name+" "+theVolume.ToString(CultureInfo.InvariantCulture));
        }
    }
}
