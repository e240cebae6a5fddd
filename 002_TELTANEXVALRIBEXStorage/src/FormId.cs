/*
 * Identifies a form by three values, node, vd and Obj, built from numbers or from a
 * comma-separated string. It is equal to any IQNetAddress with the same three values. The hash
 * comes from the same comma string that ToString writes, so equal ids hash alike.
 */
using System;
using System.Windows.Forms;
using TELTANEX.VALRIBEX.Networking;

namespace TELTANEX.VALRIBEX.Storage
{
    public class FormId : IQNetAddress
    {
        public FormId(string s)
        {
            // Expects "node,vd,Obj", so "12,3,4567" gives node 12, vd 3 and Obj 4567; parts after
            // the third are ignored, and missing, non-numeric or out-of-range parts throw.
            string[] s1 = s.Split(',');
            node = Convert.ToUInt16(s1[0]);
            vd = Convert.ToByte(s1[1]);
            Obj = Convert.ToUInt32(s1[2]);
        }

        public FormId(ushort nodeAddress, byte vdIndex, uint ObjectAddress)
        {
            node = nodeAddress;
            vd = vdIndex;
            Obj = ObjectAddress;
        }

        public override bool Equals(object o)
        {
            IQNetAddress A = o as IQNetAddress;

            if (A == null)
            {
                return false;
            }

            return (node == A.node && vd == A.vd && Obj == A.Obj);
        }

        public static bool operator ==(FormId id1, FormId id2)
        {
            // Casting to object makes the null checks compare references instead of calling this
            // operator again; two nulls count as equal.
            object o = id1;
            object o2 = id2;
            
            if (o2 == null)
            {
                if (o != null)
                {
                    return false;
                }
                return true;
            }

            if (o == null)
            {
                return false;
            }

            return (id1.node == id2.node && id1.vd == id2.vd && id1.obj == id2.obj);
        }

        public static bool operator !=(FormId id1, FormId id2)
        {
            return !(id1 == id2);
        }

        public override int GetHashCode()
        {
            return (ToString().GetHashCode());
        }

        public bool IsProgramPanel
        {
            get
            {
                return (obj == 0);
            }
        }

        public override string ToString()
        {
            return (node.ToString() + "," + vd.ToString() + "," + Obj.ToString());
        }

    }

}
