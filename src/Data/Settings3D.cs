/*
 * Holds the display options of a 3D view: which axis it faces, whether all slices or only chosen
 * X, Y and Z slices are shown, and each slice's index. The view and display setters call
 * SetChanged; the index setters only store the value.
 */
using Utils;

namespace Data
{
	public class Settings3D : Observable
	{
        public enum ENUM_View                    { FREE,   X,       Y,        Z };
        
        private ENUM_View                        view;
        private bool                             allSlicesDisp;
        private bool                             xSliceDisp;
        private bool                             ySliceDisp;
        private bool                             zSliceDisp;
        private int                              xSliceIndex;
        private int                              ySliceIndex;
        private int                              zSliceIndex;
        
        public Settings3D()
        {
            // The view starts on X with every slice shown, and each slice index starts at 1.
            view = ENUM_View.X;
            allSlicesDisp = true;
            xSliceDisp = false;
            ySliceDisp = false;
            zSliceDisp = false;
            xSliceIndex = 1;
            ySliceIndex = 1;
            zSliceIndex = 1;
        }

        public ENUM_View View
        {            
            get { return view; }                    
            set 
            {
                // SetChanged runs only when the view really changes, so assigning the current view
                // again is silent.
                if (value != view)
                {
                    view = value;
                    SetChanged();
               }
            }
        }

        public bool AllSlicesDisplay
        {
            get { return allSlicesDisp; }
            // Setting this flag leaves the three axis flags as they are, and SetChanged is called
            // even when the value is unchanged.
            set { allSlicesDisp = value; SetChanged(); }
        }

        public bool XSliceDisplay
        {
            get { return xSliceDisp; }
            // Turning a slice on clears AllSlicesDisplay; turning it off does not set it again, so
            // showing all slices needs AllSlicesDisplay set to true.
            set { xSliceDisp = value; if( xSliceDisp ) allSlicesDisp = false; SetChanged(); }
        }

        public bool YSliceDisplay
        {
            get { return ySliceDisp; }
            set { ySliceDisp = value; if( ySliceDisp ) allSlicesDisp = false; SetChanged(); }
        }

        public bool ZSliceDisplay
        {
            get { return zSliceDisp; }
            set { zSliceDisp = value; if( zSliceDisp ) allSlicesDisp = false; SetChanged(); }
        }

        public int XSliceIndex
        {
            get { return xSliceIndex; }
            // There is no range check and no SetChanged call, so a change of index alone is not
            // signalled.
            set { xSliceIndex = value; }
        }

        public int YSliceIndex
        {
            get { return ySliceIndex; }
            set { ySliceIndex = value; }
        }

        public int ZSliceIndex
        {
            get { return zSliceIndex; }
            set { zSliceIndex = value; }
        }
	}
}
