/*
 * Defines the persisted option containers: opts holds display, solver, import and export settings
 * as public fields, and dxfOpts groups the drawing export values that opts references through its
 * dxfOpts field. Both are marked Serializable, and their public fields and implicit parameterless
 * constructors also suit XmlSerializer. Reference fields such as lists, arrays and nested objects
 * start null until assigned or read back.
 */
using OoModel;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace nflib
{
    [Serializable]
    public class dxfOpts
    {
        public string globalUnits, barUnits;
        public decimal barTextSize;
        public string dimUnits;
        /// <summary>
        /// Unsigned, so a negative decimal count cannot be stored.
        /// </summary>
        public uint dimDecimals;
        public decimal dimTextSize, bendAnchorLength, hoopAnchorLength, lapSpliceLength;
    }
    [Serializable]
    public class opts
    {
        /// <summary>
        /// Each of these ints is 0 when not assigned or absent from saved data.
        /// </summary>
        public int backC, nodeC, selNodeC, nodeLink, lineC, selLineC, quadC, selQuadC, solidC, selSolidC, elemBorderC, viewTextC, nodeTextC, elemTextC, panRotate, springC, selSpringC, massesC, hingesC, restraintsC, releasesC, constraintsC, highelemC;
        /// <summary>
        /// Excluded from both binary and XML serialization, so after deserialization it is always
        /// false whatever value it held when saved.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public bool read;
        public bool origin, axes, fillDiag;
        public string font;
        public int ftSize, nodesize, anim;
        public uint geomAccuracy;
        public bool perspective, transparency, oldSelection;
        public int aliasing;
        public char[] lastAct;
        public int solverTag;
        public bool saveRes;
        //Solver	paths

        public string OsFullPath, CxFullPath;


        public OoModel.OOFEMopts OOFEMop;

        public bool readVA;
        public string username;
        /// <summary>
        /// Null until assigned, so code must create the list before adding entries.
        /// </summary>
        public List<string> recentFs;
        public string localeL;
        public char[] lic;
        public char[] pKey, eDt;

        public string ooTemp;

        public bool UpdStart;
        public int autosave;
        public decimal wallMesh, IfcWallMesh;
        public bool writeTemp, useThreads, openSafeMode;
        public string wallPre;

        public bool keepCols;
        /// <summary>
        /// Field shares its type's name; it is null until assigned, so reading sub-settings needs a
        /// null check.
        /// </summary>
        public dxfOpts dxfOpts;

        //IOM
        public string IOMpath;
        public bool IOMwizard, IOMextWizard, IOMcombos, IOMis20_1;
        public string IOMcode;

        //OpenSees
        public int NAccuracy;
        public bool fiberSect;
        public int nIntPts;
        public bool tensileRC;
        public bool OSGaussPts, OSsect3D, OSuseHinges, OSwriteSvars, OSdiagrams;

        //macro
        public List<string> macroTypes;
        public bool macroChildRes;
        public string sofistikPath;
        public bool createGENsc;

        public bool saveOpt;
        public double zoomCurs;
        public int outputStations;
        public int IFCformat;
        public bool includeIfcStr;
        public bool useIfcWallMesh, IfcBeamOffset, activeDef;
        public int floorTol;
        public bool restAPI;
    }
}
