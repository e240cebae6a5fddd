/*
 * Holds the unit-conversion tables, ordered state-variable storage, handler lists and the shared
 * enums and delegates of the storage namespace. UnitConversionCollection maps a source unit to a
 * FromUnit. That FromUnit's ToUnitCollection maps each target unit to a ToUnit, which converts
 * either by a fixed multiplier or by a C# expression compiled when the ToUnit is built.
 * StateVariableCollection keys variables by ID and records insertion order, so they can be
 * enumerated by name, ID or insertion through fresh sorted snapshots. EventHandlerCollection
 * guards a delegate list with a lock and either fans a call out to every handler or chains a value
 * through them.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Text;
using System.Reflection;

namespace TELTANEX.VALRIBEX.Storage
{
    #region Conversion class

    /// <summary>
    /// One conversion target: Convert multiplies by Factor unless an expression was compiled, in
    /// which case the compiled method is used and Factor stays 0.
    /// </summary>
    public class ToUnit
    {
        public ToUnit(eSvUnits type, double toFactor)
        {
            this.Type = type;
            this.Factor = toFactor;
        }

        /// <summary>
        /// The equation becomes the body of Eval.Result(double fVal), so it must be a C# expression
        /// over fVal; for example "fVal * 2 + 1" makes Convert(5) return 11. Compilation happens
        /// here, so a bad equation fails at construction rather than on first conversion. With a
        /// null or empty equation nothing is compiled and Factor stays 0, so Convert returns 0 for
        /// every input.
        /// </summary>
        public ToUnit(eSvUnits type, string ConversionEquation)
        {
            this.Type = type;

            if ((ConversionEquation != null) && (ConversionEquation != ""))
            {
                string sExpression = "";
                string dq = "\r\n";

                sExpression += "using System;" + dq;
                sExpression += "namespace TELTANEX.VALRIBEX.Storage.Conversion" + dq;
                sExpression += "{" + dq;
                sExpression += "    public class Eval" + dq;
                sExpression += "    {" + dq;
                sExpression += "        public double Result(double fVal)" + dq;
                sExpression += "        {" + dq;
                sExpression += "            return(System.Convert.ToDouble (" + dq;
                sExpression += ConversionEquation + dq;
                sExpression += "            ));" + dq;
                sExpression += "        }" + dq;
                sExpression += "    }" + dq;
                sExpression += "}" + dq;

                this.ConversionAssembly = BuildAssembly(sExpression);

                if (this.ConversionAssembly == null)
                {
                    throw new Exception("Unable to Compile expression '" + ConversionEquation + "'");
                }

                // This type name must match the namespace and class written into sExpression
                // above, and the method is then looked up by the name Result.
                this.ConversionInstance = this.ConversionAssembly.CreateInstance("TELTANEX.VALRIBEX.Storage.Conversion.Eval");

                Type objType = this.ConversionInstance.GetType();
                this.ConversionMethod = objType.GetMethod("Result");
            }
        }

        /// <summary>
        /// Compiles the source in memory with CodeDom and returns the assembly; any compile error
        /// becomes an Exception whose message lists line, column and text for every error.
        /// </summary>
        private Assembly BuildAssembly(string code)
        {
            Microsoft.CSharp.CSharpCodeProvider cs = new Microsoft.CSharp.CSharpCodeProvider();
            System.CodeDom.Compiler.ICodeCompiler compiler = cs.CreateCompiler();
            System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters();
            cp.GenerateExecutable = false;
            cp.GenerateInMemory = true;
            System.CodeDom.Compiler.CompilerResults cr = compiler.CompileAssemblyFromSource(cp, code);

            if (cr.Errors.HasErrors)
            {
                StringBuilder error = new StringBuilder("Compiler Errors :\r\n");
                foreach (System.CodeDom.Compiler.CompilerError ce in cr.Errors)
                {
                    error.AppendFormat("Line {0},{1}\t: {2}\n", ce.Line, ce.Column, ce.ErrorText);
                }
                throw new Exception(error.ToString());
            }
            return cr.CompiledAssembly;
        }

        /// <summary>
        /// Expression units are called through reflection: dVal is boxed as the single argument and
        /// the boxed double result is unboxed, and an exception thrown by the expression arrives
        /// wrapped in TargetInvocationException.
        /// </summary>
        public double Convert(double dVal)
        {
            if (this.ConversionMethod != null)
            {
                object[] objArgs = new object[1];
                objArgs[0] = dVal;
                return (double)this.ConversionMethod.Invoke(this.ConversionInstance, objArgs);
            }
            else
            {
                // Rely on factor
                return dVal * this.Factor;
            }
        }

        Assembly ConversionAssembly;
        object ConversionInstance;
        MethodInfo ConversionMethod;
        public double Factor;
        public eSvUnits Type;
    }

    /// <summary>
    /// Target units for one source unit, keyed by eSvUnits, with at most one ToUnit per target.
    /// </summary>
    public class ToUnitCollection : DictionaryBase
    {
        public ToUnitCollection() : base() { Dictionary.Clear(); }

        public bool Contains(eSvUnits type)
        {
            return (Dictionary.Contains(type));
        }
        /// <summary>
        /// A second entry for the same target throws rather than replacing the first, so
        /// re-registering a pair fails.
        /// </summary>
        public void Add(ToUnit t)
        {
            if (Contains(t.Type))
            {
                throw new Exception("Can't add duplicate ToFactor");
            }
            Dictionary[t.Type] = t;
        }

        /// <summary>
        /// Returns null for a target that was never added.
        /// </summary>
        public ToUnit this[eSvUnits type]
        {
            get
            {
                return ((ToUnit)Dictionary[type]);
            }
        }

        public ICollection Collection
        {
            get
            {
                return (Dictionary.Values);
            }
        }
    }

    /// <summary>
    /// A source unit with its targets; Name falls back to the enum name when none was set, and that
    /// is what Parse matches and GetNames displays.
    /// </summary>
    public class FromUnit
    {
        public FromUnit(eSvUnits type)
        {
            this.Type = type;
            this.ToFactors = new ToUnitCollection();
        }

        public eCollapseType Collapsible = eCollapseType.Both;
        public ToUnitCollection ToFactors;
        public eSvUnits Type;
        private string _Name;
        public string Name
        {
            get
            {
                if (_Name != null && _Name.Length > 0)
                {
                    return _Name;
                }
                else
                {
                    return Type.ToString();
                }
            }
            set
            {
                _Name = value;
            }
        }
    }

    public class UnitConversionCollection : DictionaryBase
    {
        public UnitConversionCollection() : base() { Dictionary.Clear(); }

        /// <summary>
        /// Linear, case-sensitive, culture-aware match against each FromUnit's Name; only units
        /// registered as a source can be found, and an unknown name yields eSvUnits.none.
        /// </summary>
        public eSvUnits Parse(string Name)
        {
            System.Collections.ICollection c = this.Collection;
            foreach (FromUnit u in c)
            {
                if (string.Compare(Name, u.Name) == 0)
                {
                    return (u.Type);
                }
            }
            return (eSvUnits.none);
        }

        /// <summary>
        /// Turns a flag set into display names. The Flags ToString gives names separated by ", " in
        /// ascending bit order, so dB|Hz becomes "dB, Hz", which splits into "dB" and "Hz" after
        /// Trim. Each part uses the registered FromUnit Name if one exists, else the enum name.
        /// </summary>
        public string[] GetNames(eSvUnits UnitsSet)
        {
            string str = UnitsSet.ToString();
            string[] unitMnemonics = str.Split(new char[] { ',' });
            for (int i = 0; i < unitMnemonics.Length; ++i)
            {
                eSvUnits unit = (eSvUnits)Enum.Parse(typeof(eSvUnits), unitMnemonics[i].Trim());
                unitMnemonics[i] = (this[unit] != null) ? this[unit].Name : unit.ToString();
            }
            return (unitMnemonics);
        }

        /// <summary>
        /// A unit always converts to itself, even if it was never registered.
        /// </summary>
        public bool Contains(eSvUnits from, eSvUnits to)
        {
            if (from == to) return (true);

            return (Dictionary.Contains(from) && this[from].ToFactors.Contains(to));
        }

        /// <summary>
        /// Creates the FromUnit on first use of a source unit; a duplicate from/to pair throws from
        /// ToUnitCollection.Add and leaves the table unchanged.
        /// </summary>
        public void Add(eSvUnits from, eSvUnits to, double dVal)
        {
            if (!Dictionary.Contains(from))
            {
                // 'From' Unit Not present
                FromUnit f;

                // Create a new From Unit
                f = new FromUnit(from);

                // Create the factor (we know it cannot exist)
                ToUnit t = new ToUnit(to, dVal);
                f.ToFactors.Add(t);

                // Add it
                Dictionary[from] = f;
            }
            else
            {

                // Just add the new ToFactor
                this[from].ToFactors.Add(new ToUnit(to, dVal));
            }
        }

        /// <summary>
        /// Same as the factor overload, but the expression is compiled inside the ToUnit
        /// constructor, so a compile error throws before anything is stored.
        /// </summary>
        public void Add(eSvUnits from, eSvUnits to, string Expression)
        {
            if (!Dictionary.Contains(from))
            {
                // 'From' Unit Not present
                FromUnit f;

                // Create a new From Unit
                f = new FromUnit(from);

                // Create the factor (we know it cannot exist)
                ToUnit t = new ToUnit(to, Expression);
                f.ToFactors.Add(t);

                // Add it
                Dictionary[from] = f;
            }
            else
            {

                // Just add the new ToFactor
                this[from].ToFactors.Add(new ToUnit(to, Expression));
            }
        }
        public FromUnit this[eSvUnits from]
        {
            get
            {
                return ((FromUnit)Dictionary[from]);
            }
        }

        /// <summary>
        /// Identical units return dVal unchanged; otherwise both indexers must find an entry, so
        /// callers check Contains(from, to) first. A missing pair makes an indexer return null and
        /// the call throw NullReferenceException.
        /// </summary>
        public double Convert(double dVal, eSvUnits from, eSvUnits to)
        {
            if (from == to) return dVal;
            return this[from].ToFactors[to].Convert(dVal);
        }

        public ICollection Collection
        {
            get
            {
                return (Dictionary.Values);
            }
        }

    }
    #endregion

    #region StateVariableCollection class

    /// <summary>
    /// State variables keyed by their ushort ID, with InsertOrder kept in step with the dictionary
    /// so that insertion order survives hashing.
    /// </summary>
    public class StateVariableCollection : DictionaryBase, IDisposable
    {
        // This is a special array used to maintain the order in which StateVariables were inserted
        // by the deviceType or the configuration
        internal ArrayList InsertOrder;

        enum SortOrder : byte { Name, ID, Insertion }

        public StateVariableCollection()
            : base()
        {
            // InsertOrder must exist before Dictionary.Clear runs, because clearing through
            // Dictionary calls OnClearComplete, which clears InsertOrder.
            InsertOrder = new ArrayList();
            Dictionary.Clear();
        }

        public bool Contains(ushort index)
        {
            return (Dictionary.Contains(index));
        }
        /// <summary>
        /// A duplicate ID throws before any change. The variable is given a SvChangeHandler bound
        /// to its parent's SvChanged before it is stored and its ID is appended to InsertOrder.
        /// </summary>
        public void Add(StateVariable s)
        {
            if (Contains(s.ID))
            {
                throw new Exception("Can't add duplicate StateVariable");
            }
            s.SetNetDelegate(new SvChangeHandler(((Object)s.Parent).SvChanged));
            Dictionary[s.ID] = s;
            InsertOrder.Add(s.ID);
        }

        /// <summary>
        /// Empties the order list whenever the dictionary is cleared, including from Dispose.
        /// </summary>
        protected override void OnClearComplete()
        {
            InsertOrder.Clear();
        }

        public StateVariable this[ushort ID]
        {
            get
            {
                return ((StateVariable)Dictionary[ID]);
            }
        }

        public ICollection Collection
        {
            get
            {
                return (Dictionary.Values);
            }
        }

        /// <summary>
        /// Each ordered property returns a new enumerable, and each enumeration builds its own
        /// sorted snapshot, so later Adds do not affect a loop already in progress.
        /// </summary>
        public IEnumerable NameOrderedCollection
        {
            get
            {
                return new SortedCollection(this, SortOrder.Name);
            }
        }

        public IEnumerable IDOrderedCollection
        {
            get
            {
                return new SortedCollection(this, SortOrder.ID);
            }
        }

        public IEnumerable InsertOrderedCollection
        {
            get
            {
                return new SortedCollection(this, SortOrder.Insertion);
            }
        }

        public class NameOrderClass : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                // String.Compare here is culture-sensitive and case-sensitive.
                return String.Compare(((StateVariable)x).Name, ((StateVariable)y).Name);
            }
        }

        public class IdOrderClass : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                int ix = ((StateVariable)x).ID;
                int iy = ((StateVariable)y).ID;

                // IDs are ushort, so the difference always fits in an int; comparing ID 3 with 10
                // gives -7, which sorts 3 first.
                return ix - iy;
            }
        }

        /// <summary>
        /// Enumerator over a snapshot list: Insertion replays InsertOrder through the ID indexer,
        /// while the other orders copy the values and sort them with the matching comparer.
        /// </summary>
        private class SortedList : IEnumerator
        {
            public SortedList(StateVariableCollection SVCollection, SortOrder So)
            {
                SortedSVs = new ArrayList();
                if (So == SortOrder.Insertion)
                {
                    foreach (ushort idx in SVCollection.InsertOrder)
                    {
                        SortedSVs.Add(SVCollection[idx]);
                    }
                }
                else
                {

                    foreach (StateVariable sv in SVCollection.Collection)
                    {
                        SortedSVs.Add(sv);
                    }
                    // Now sort it
                    IComparer comp;
                    switch (So)
                    {
                        case SortOrder.ID:
                            comp = new IdOrderClass();
                            break;

                        // Any order other than ID sorts by name.
                        default:
                        case SortOrder.Name:
                            comp = new NameOrderClass();
                            break;
                    }
                    SortedSVs.Sort(comp);
                }
            }

            private int pos = -1;
            private ArrayList SortedSVs;

            public void Reset()
            {
                pos = -1;
            }
            public object Current
            {
                get
                {
                    // Before the first MoveNext, or after Reset, Current is null; after the last
                    // item MoveNext returns false and Current keeps returning the last item.
                    if (pos == -1) return (null);
                    return SortedSVs[pos];
                }
            }

            public bool MoveNext()
            {
                if ((pos + 1) < SortedSVs.Count)
                {
                    pos++;
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
        }

        private class SortedCollection : IEnumerable
        {
            public SortedCollection(StateVariableCollection SVCollection, SortOrder so)
            {
                _SVCollection = SVCollection;
                _So = so;
            }

            public IEnumerator GetEnumerator()
            {
                return new SortedList(_SVCollection, _So);
            }

            private StateVariableCollection _SVCollection;
            private SortOrder _So;

        }

        /// <summary>
        /// Disposes every variable and then clears the dictionary, which also empties InsertOrder
        /// through OnClearComplete.
        /// </summary>
        public void Dispose()
        {
            foreach (StateVariable sv in this.Collection)
            {
                sv.Dispose();
            }
            Dictionary.Clear();
        }

    }
    #endregion

    #region EventHandlerCollection class
    /// <summary>
    /// Handler list whose Type chooses the dispatch: 0 treats every entry as a SvChangeHandler and
    /// invokes it asynchronously, and any other value calls each entry synchronously.
    /// </summary>
    public class EventHandlerCollection : IDisposable
    {
        private ArrayList _Collection;
        private int Type;

        /// <summary>
        /// Exposes the instance itself as the monitor, so outside code that locks on Lock is
        /// serialised with Add, Remove, MultiCast and Transform.
        /// </summary>
        public object Lock
        {
            get
            {
                return this;
            }
        }

        private ArrayList Collection
        {
            get
            {
                return _Collection;
            }
        }

        public EventHandlerCollection(int type)
        {
            Type = type;
            _Collection = new ArrayList();
        }

        public int Count
        {
            get
            {
                int result;
                lock (Lock)
                {
                    result = this._Collection.Count;
                }
                return result;
            }
        }

        public void Add(object o)
        {
            lock (Lock)
            {
                _Collection.Add(o);
            }
        }

        public void Remove(object o)
        {
            lock (Lock)
            {
                _Collection.Remove(o);
            }
        }

        /// <summary>
        /// Iterates a copy of the list, so a handler that adds or removes handlers on this thread
        /// does not break the enumeration; the lock is re-entrant for that thread. Null entries are
        /// skipped. With Type 0 the args must be the sender, a StateVariable and an eSvChangeType,
        /// in that order.
        /// </summary>
        public void MultiCast(params object[] args)
        {
            lock (Lock)
            {
                foreach (Delegate d in _Collection.ToArray())
                {
                    if (d != null)
                    {
                        if (Type == 0)
                        {
                            //An async call to the Invke_SvChanged via the threadpool
                            SvChangeHandler handler = (SvChangeHandler)d;
                            handler.BeginInvoke(args[0], (StateVariable)args[1], (eSvChangeType)args[2], null, null);
                        }
                        else
                        {
                            // Synchronous path: the lock stays held until every handler returns.
                            d.DynamicInvoke(args);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chains the handlers: each one's return value becomes args[0] for the next, and the final
        /// value is returned. With handlers that add 1 and then double, 3 becomes 4 and then 8.
        /// With no handlers args[0] comes back unchanged, and the caller's args array is
        /// overwritten in place.
        /// </summary>
        public object Transform(params object[] args)
        {
            object o;
            lock (Lock)
            {
                o = args[0];
                foreach (Delegate d in _Collection.ToArray())
                {
                    if (d != null)
                    {
                        args[0] = o;
                        o = d.Method.Invoke(d.Target, args);
                    }
                }
            }
            return (o);
        }

        public void Dispose()
        {
            lock (Lock)
            {
                _Collection.Clear();
            }
        }
    }
    #endregion

    #region AnimatedTickData struct
    public struct TickData
    {
        public bool major;
        public double position;
        public string label;
    }
    #endregion

    #region Delegates
    public delegate void DisplayPanel(FormProxy formProxy);

    public delegate void SvAttachHandler(object Sender, StateVariable sv, int count);
    public delegate void SvChangeHandler(object Sender, StateVariable sv, eSvChangeType type);
    public delegate void ObjectChangeHandler(object Sender, Object o, UInt64 type);
    public delegate object SvValueTransformHandler(object Value, StateVariable sv);
    public delegate SyncType GetSyncTypeFunc(Node Sender);

    #endregion

    /// <summary>
    /// Flag values start at 1, so None is a bit of its own and SPECIAL is the same bit as ReadOnly.
    /// </summary>
    [FlagsAttribute()]
    public enum eControlCompatibility : byte
    {
        None = 1,
        Numeric = 2,
        Text = 4,
        ReadOnly = 8,
        SPECIAL = ReadOnly
    }

    public enum eChannelType : byte
    {
        Input = 0,
        Output,
        EQ
    }

    public enum eChannelSvType : byte
    {
        Gain = 0,
        Meter,
        Mute,
        Solo,
        Delay
    }

    public enum eSvControlLaw : byte
    {
        Linear,
        Log,
        InvLog,
        Enumerated,
        EnumeratedString,
        C = Log,
        D = InvLog,
        E = Enumerated,
        F = EnumeratedString
    }

    public enum eSvCompare : byte
    {
        LessThan,
        GreaterThan,
        EqualTo,
        NotComparable
    }

    /// <summary>
    /// Numbering starts at 2, so Snapshot is 3 and Preset is 4.
    /// </summary>
    public enum eAction : byte
    {
        Scene = 2,
        Snapshot,
        Preset
    }

    public enum eLinkMode : byte
    {
        Fixed,
        Relative,
        Ganged,
        InputSumming // Input txLevel summing to a single output rxLevel
    }

    public enum FormTypes : byte
    {
        TypeUnknown = 0,
        TypeNormal = 1,
        TypeTablet = 2,
        TypeSimple = 4
    }

    /// <summary>
    /// Each unit is a distinct bit, so units combine into sets. Hz (0x100) and ft (0x200) are
    /// declared out of value order, and the ToString of a set lists names by value, not by
    /// declaration.
    /// </summary>
    [Flags]
    public enum eSvUnits : uint
    {
        none = 0,
        dB = 0x00000001,
        dBO = 0x00000002,
        dBs = 0x00000004,
        dBu = 0x00000008,
        dBm = 0x00000010,
        dBv = 0x00000020,
        dBFS = 0x00000040,
        dBSPL = 0x00000080,
        ft = 0x00000200,
        Hz = 0x00000100,
        m = 0x00000400,
        oct = 0x00000800,
        s = 0x00001000,
        W = 0x00002000,
        A = 0x00004000,
        V = 0x00008000,
        lx = 0x00010000,
        cd = 0x00020000,
        K = 0x00040000,
        F = 0x00080000,
        C = 0x00100000
    }

    public enum eSvChangeType : byte
    {
        DataType,
        Name,
        Min,
        Max,
        ControlLaw,
        Flags,
        DefaultValue,
        ControlPrimitive,
        ControlCoordinates,
        EncoderMode,
        AccessRights,
        Value,
        Disposed
    }

    /// <summary>
    /// NoCollapse is an alias of None, and a new FromUnit starts as Both.
    /// </summary>
    public enum eCollapseType : int
    {
        None = 0,
        NoCollapse = None,
        Both = 1,
        UpOnly = 2,
        DnOnly = 3
    }


}
