/*
 * Turns lines of a small pattern language into fixed-size binary records, and builds helper data
 * for a code editor. PatternFunction holds a titled block of text, and getFunctions splits it into
 * PatternFunctionRow objects. IsValid checks the shape of those rows, and getBin encodes each row
 * as eight bytes, repeating the whole set once per parent index. Each row resolves its device
 * references through AddressInfo, which parses strings such as 30x:1:4 into a 12-bit address, a
 * digit index and a list of bit numbers. AddressInfo then builds 0x14000000-based addresses from
 * the controller ID passed in as HCID. AutocompleteAddress wraps parsed editor lines for
 * completion lists, and statusRecord adjusts and serialises one 32-bit address against that same
 * controller ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;


namespace RenveLix
{
    /// <summary>
    /// A titled block of pattern text, one row per line, that can be checked, shown as a #function
    /// header and encoded to bytes; equality and hashing use only Title and FunctionDef.
    /// </summary>
    [Serializable()]
    public class PatternFunction : IEquatable<PatternFunction>    // This Class Has To be Serializable To Save It When Required
    {
        //--------------------------------------------------------
        // PatternFunction Class Variables
        //--------------------------------------------------------
        public string Title { get; set; } = "";

        /// <summary>
        /// A title ending in a space or semicolon marks an ad hoc function, whose getFunctionString
        /// output is the header line alone; the value is worked out from Title, so it is left out
        /// of XML serialisation.
        /// </summary>
        [XmlIgnore]
        public bool IsAdhoc { get => Title != null && (Title.EndsWith(" ") || Title.EndsWith(";")); }
        public bool isDefault { get; set; } = false;
        public ushort ID { get; set; } = 0;
        public string FunctionDef { get; set; } = "";
        /// <summary>
        /// Each entry makes getBin emit one full copy of the encoded rows, with that index handed
        /// to the rows for p bits; an empty list gives one copy with index 0.
        /// </summary>
        public List<short> parentIndex { get; set; } = new List<short>();

        //--------------------------------------------------------
        // PatternFunction Class Methods
        //--------------------------------------------------------
        // Constructors

        public PatternFunction(string sTitle, string FunctionDefinition, List<short> ParentPatternIndex)
        {
            // The list is kept as given, so later changes by the caller show up here; Clone copies
            // it instead.
            this.Title = sTitle;
            this.FunctionDef = FunctionDefinition;
            this.parentIndex = ParentPatternIndex;
        }

        public PatternFunction() { }

        // Normal Methods

        /// <summary>
        /// Make PatternFunction return it's Title String when called.
        /// Returns a string presentation of Title.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            return this.Title;
        }

        public PatternFunction Clone()
        {
            // Deep copy: a new PatternFunction with its own copy of the parent index list
            return new PatternFunction(this.Title, this.FunctionDef, this.parentIndex == null ? null : new List<short>(this.parentIndex))
            {
                isDefault = this.isDefault,
                ID = this.ID
            };
        }


        /// <summary>
        /// Pads ID to three digits, so Title Door with ID 7 gives #function "Door.007".
        /// </summary>
        public string getFunctionTitle()
        {
            return "#function \"" + this.Title + "." + this.ID.ToString("000") + "\"";
        }

        /// <summary>
        /// Functions that are not ad hoc add the body between braces, with each of the four parts
        /// on its own line joined by Environment.NewLine.
        /// </summary>
        public string getFunctionString()
        {
            return getFunctionTitle() + (IsAdhoc ? "" : Environment.NewLine + "{" + Environment.NewLine + this.FunctionDef + Environment.NewLine + "}");
        }

        /// <summary>
        /// A valid function has at least two rows, opens with an if row, closes with a then, else,
        /// true or false row, and every row passes its own check; getBin encodes nothing unless all
        /// of this holds.
        /// </summary>
        public bool IsValid()
        {

            List<PatternFunctionRow> rows = this.getFunctions();

            if (rows.Count < 2)
                return false;

            if (rows[0].Fn != "if")
                return false;

            if (!new string[] { "then", "else", "true", "false" }.Contains(rows[(rows.Count - 1)].Fn))
                return false;

            foreach (var row in rows)
            {
                if (!row.IsValid())
                    return false;
            }

            return true;
        }

        // This is used for the pattern editor to look at devices to let the user know what devices are being referrenced
        public List<uint> getDevices(ushort HCID)
        {
            // Collects the controller-relative addresses a function reads or writes. Each valid
            // row adds its Address, and when its Constant is not a number, the Constant's address
            // too. Invalid rows are skipped rather than failing the call.
            List<uint> returnlist = new List<uint>();

            List<PatternFunctionRow> rows = this.getFunctions();

            foreach (PatternFunctionRow i in rows)
            {
                if (i.IsValid())
                {
                    AddressInfo FnAddress = new AddressInfo(i.Address);

                    returnlist.Add(FnAddress.getAddress(HCID));
                    
                    if (!NumericHelper.IsNumeric(i.Constant))
                    {
                        AddressInfo Constant = new AddressInfo(i.Constant);
                        returnlist.Add(Constant.getAddress(HCID));
                    }
                }
            }
            // Distinct removes repeats, so two rows testing the same device yield one entry.
            return new List<uint>(returnlist.Distinct());
        }

        /// <summary>
        /// Renders getBin as upper-case hex pairs, eight to a line: every eighth byte is followed
        /// by CRLF and the others by a space, so one eight-byte row record fills exactly one line.
        /// </summary>
        public object getBinString(ushort HCID)
        {
            byte[] bin = getBin(HCID);
            string returnstring = "";
            if (bin != null)
            {
                for (int h = 0; h < bin.Length; h++)
                {
                    returnstring += (bin[h].ToString("X2") + (((h + 1) % 8 == 0) ? "\r\n" : " "));
                }
            }
            return returnstring;
        }

        /// <summary>
        /// Returns an empty array for an invalid function; otherwise it joins one getIndexedBin
        /// pass per parent index, so three rows and two parent indexes give 3 × 8 × 2 = 48 bytes.
        /// </summary>
        public byte[] getBin(ushort HCID)
        {
            List<byte> returnVal = new List<byte>();
            if (IsValid())
            {
                List<PatternFunctionRow> rows = this.getFunctions();

                short thisindex = 0;

                if (parentIndex.Count <= 0)
                {
                    returnVal.AddRange(getIndexedBin(rows, HCID, thisindex));
                }
                else
                {
                    foreach (short pi in parentIndex)
                    {
                        thisindex = pi;
                        returnVal.AddRange(getIndexedBin(rows, HCID, pi));
                    }
                }
            }
            return returnVal.ToArray();
        }


        /// <summary>
        /// Each test record carries the link to the row after it, not its own keyword. For the rows
        /// if A, and B, then C: row A is encoded with and, which is the next row's Fn. Row B is the
        /// last test before then, so it gets or. Row C keeps its own then.
        /// </summary>
        private List<byte> getIndexedBin(List<PatternFunctionRow> FnList, ushort HCID, short thisindex)
        {
            List<byte> retval = new List<byte>();
            for (short i = 0; i < FnList.Count; i++)
            {
                if (i < FnList.Count - 1)
                {
                    // The last test before a then or true row is given or, whatever keyword it was
                    // written with.
                    if (new string[] { "then", "true" }.Contains(FnList[i + 1].Fn) &&
                    !(new string[] { "then", "true" }.Contains(FnList[i].Fn)))
                    {
                        retval.AddRange(FnList[i].getBin(HCID, thisindex, Utilities.rxAddrList, "or"));
                    }
                    else
                    {
                        // Action rows (then, else, true, false) keep their own keyword, which the
                        // row's getBin turns into the true or false marker.
                        if (new string[] { "then", "else", "true", "false" }.Contains(FnList[i].Fn))
                        {
                            retval.AddRange(FnList[i].getBin(HCID, thisindex, Utilities.rxAddrList, ""));
                        }
                        else
                        {
                            // Other tests take the keyword of the row that follows them.
                            retval.AddRange(FnList[i].getBin(HCID, thisindex, Utilities.rxAddrList, FnList[i + 1].Fn));
                        }
                    }
                }
                else
                {
                    // The final row has no row after it, so it is encoded with its own keyword;
                    // IsValid requires it to be an action row.
                    retval.AddRange(FnList[i].getBin(HCID, thisindex, Utilities.rxAddrList, ""));
                }
            }
            return retval;
        }
        /// <summary>
        /// Splits on each CR and LF character on its own and drops empty entries, so CRLF, LF and
        /// blank lines all give the same rows; a line with an unknown keyword still becomes a row,
        /// with an empty Fn.
        /// </summary>
        private List<PatternFunctionRow> getFunctions()
        {
            List<PatternFunctionRow> rows = new List<PatternFunctionRow>();
            string[] lines = FunctionDef.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                rows.Add(new PatternFunctionRow(line));
            }
            return rows;
        }

        /// <summary>
        /// Two functions are equal when Title and FunctionDef match; ID, isDefault and parentIndex
        /// take no part, so a copy whose ID is later changed still compares equal.
        /// </summary>
        public bool Equals(PatternFunction other)
        {
            //Check whether the variable is null.
            if (this == null && other == null) return true;
            else if (this == null || other == null) return false;

            //Check whether the products' properties are equal.
            return Title == other.Title && FunctionDef == other.FunctionDef;
        }
        /// <summary>
        /// Goes through the static object.Equals, which handles reference equality and nulls before
        /// it calls the overridden Equals, so comparing with null here does not recurse.
        /// </summary>
        public static bool operator ==(PatternFunction pf1, PatternFunction pf2)
        {
            return Equals(pf1, pf2);
        }
        public static bool operator !=(PatternFunction pf1, PatternFunction pf2)
        {
            return !(pf1 == pf2);
        }
        /// <summary>
        /// Built from the same two fields that Equals compares, so equal functions hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Title.GetHashCode() ^ FunctionDef.GetHashCode();
        }
        public override sealed bool Equals(object obj)
        {
            PatternFunction objAsPart = obj as PatternFunction;
            if (objAsPart != null)
            {
                return this.Equals(objAsPart);
            }
            else return false;
        }

        /// <summary>
        /// One line of a function: a keyword, an address, an operator and a constant, parsed by the
        /// constructor and packed by getBin into two 32-bit words.
        /// </summary>
        public class PatternFunctionRow
        {
            // Die Stuff
            const byte hclEQ = 0x01;
            const byte hclNE = 0x02;
            const byte hclLT = 0x03;
            const byte hclGT = 0x04;
            const byte hclLTS = 0x05;
            const byte hclGTS = 0x06;

            /// <summary>
            /// AND and OR share values with EQ and NE, but they go into a different byte of the
            /// record, so the codes do not clash.
            /// </summary>
            const byte hclAND = 0x01;
            const byte hclOR = 0x02;

            /// <summary>
            /// TRUE and FALSE go in the same top byte as the comparison codes and replace them on
            /// action rows.
            /// </summary>
            const byte hclTRUE = 0xF1;
            const byte hclFALSE = 0xF0;
            const byte hclEND = 0xFF;

            /// <summary>
            /// K variants take a numeric constant as the source and V variants a device address;
            /// getBin picks between them with NumericHelper.IsNumeric.
            /// </summary>
            const byte hclMovK = 0x01;
            const byte hclAddK = 0x02;
            const byte hclSubK = 0x03;
            const byte hclMovV = 0x11;
            const byte hclAddV = 0x12;
            const byte hclSubV = 0x13;

            /// <summary>
            /// Keywords accepted both by the constructor and by IsValid; any other first word
            /// leaves Fn empty.
            /// </summary>
            private List<String> validFns = new List<string>() { "if", "and", "or", "then", "else", "true", "false" };
            public string Fn { get; set; } = "";
            public string Address { get; set; } = "";
            public string Op { get; set; } = "";
            public string Constant { get; set; } = "";


            /// <summary>
            /// Text after // is dropped, and the rest is lower-cased and split on spaces and tabs.
            /// For example, and 30x:1:4 == 1 // door gives Fn and, Address 30x:1:4, Op == and
            /// Constant 1. Words after the fourth are ignored.
            /// </summary>
            public PatternFunctionRow(string Definition)
            {

                if (Definition.Contains("//"))
                {
                    Definition = Definition.Substring(0, Definition.IndexOf("//"));
                }

                string[] bits = Definition.ToLower().Split(new string[] { " ", "\t" }, StringSplitOptions.RemoveEmptyEntries);
                if (bits.Length >= 2) // We need at minimum a function and an address to be valid
                {
                    if (validFns.Contains(bits[0])) Fn = bits[0]; else return; // so if the function is invalid, outta here!
                    Address = bits[1];

                    if (!Address.EndsWith(":")) // this may be the opening of an "if" so no Op or Const anyway.
                    {
                        if (bits.GetUpperBound(0) >= 2) Op = bits[2];
                        if (bits.GetUpperBound(0) >= 3) Constant = bits[3].ToLower();
                    }
                }
            }


            /// <summary>
            /// Checks run in order and the first failure returns false; the format test requires a
            /// colon, so Address is not empty when First and Last read it further down.
            /// </summary>
            public bool IsValid()
            {
                if (Fn == "")
                {
                    return false;
                }

                string[] addressBits = Address.Split(':');

                // Function names
                if (!validFns.Contains(Fn)) return false;
                // Address is a recognised format
                if (!isValidAddress(Address)) return false;
                // Address is a variable
                if (new string[] { "then", "else", "true", "false" }.Contains(Fn) && !(Address.First() == 'a' || (addressBits[0].Last() == 'x') ))
                {
                    // Action rows may only write to an address that starts with a, or one whose
                    // first segment ends in x, such as 30x:1:4.
                    return false;
                }
                // we can't monkey with position values inside the pattern
                if (Address.Last() == 'p')
                {
                    // A p bit is only allowed at an address starting with 30 whose index is 2,
                    // such as 30x:2:p; any other p address is rejected.
                    if (!(Address.Substring(0, 2) == "30" && addressBits.Count() > 1 && addressBits[1] == "2")) return false;
                }
                // Operation is a recognised format
                if (!Regex.IsMatch(Op, @"^[+-:!<=>]+$") && Op != "") return false;
                // Constant is a recognised format
                if (NumericHelper.IsNumeric(Constant))
                {
                    // A numeric constant must be a whole number from 0 to 255: 12 passes, while
                    // 256 and 1.5 fail, since Convert.ToInt32(1.5) gives 2.
                    double t = NumericHelper.Val(Constant);
                    if (!(t >= 0 && Convert.ToInt32(t) == t && t <= 255))
                        return false;
                }
                else
                {
                    if (!isValidAddress(Constant)) return false;
                    AddressInfo addr = new AddressInfo(Address);
                    AddressInfo cnst = new AddressInfo(Constant);

                    // A constant that names another address must cover as many bits as Address, so
                    // 30x:1:4 against 20x:1:0-3 fails, one bit against four.
                    if (addr.BitField.Count != cnst.BitField.Count)
                        return false;


                }

                return true;
            }


            private bool isValidAddress(string Address)
            {
                // Requires at least one colon and only the characters a to f, p, x, digits, colon
                // and hyphen; both Address and Constant are already lower-case from the
                // constructor.
                if (!(Address.Contains(":") & Regex.IsMatch(Address, @"^[a-fpx0-9:-]+$"))) return false;
                
                return true;
            }


            /// <summary>
            /// Rebuilds the row text; the constant is left out when there is no operator, and the
            /// separating spaces stay even for empty parts.
            /// </summary>
            public string getString()
            {
                return this.Fn + " " + this.Address + " " + this.Op + " " + (Op == "" ? "" : this.Constant);
            }

            /// <summary>
            /// Packs the row into two 32-bit words, each written by BitConverter in the machine's
            /// byte order. Word one holds the condition code, the link or move code, the slot index
            /// and the first bit; word two holds the bit count and the constant. Func is the link
            /// keyword chosen by getIndexedBin and falls back to the row's own Fn.
            /// </summary>
            public byte[] getBin(ushort hcid, short functionTitleIndex, List<uint> passedRxAddrList, string Func = "")
            {
                uint[] returnData = new uint[2];
                uint tf, tL, tix, tby, tF, tG;
                int gk = 0;

                tf = tL = tix = tby = tF = tG = 0;

                if (string.IsNullOrEmpty(Func)) Func = this.Fn;

                // The operator sets either the comparison code (tf) or the move, add or subtract
                // code (tL); an operator not listed leaves both at zero.
                switch (Op)
                {
                    case "=":
                    case "==":
                        tf = hclEQ;
                        break;
                    case "!=":
                    case "!==":
                        tf = hclNE;
                        break;
                    case "<":
                        tf = hclLT;
                        break;
                    case ">":
                        tf = hclGT;
                        break;
                    case ":=":
                        tL = (uint)((NumericHelper.IsNumeric(Constant)) ? hclMovK : hclMovV);
                        break;
                    case "+=":
                        tL = (uint)((NumericHelper.IsNumeric(Constant)) ? hclAddK : hclAddV);
                        break;
                    case "-=":
                        tL = (uint)((NumericHelper.IsNumeric(Constant)) ? hclSubK : hclSubV);
                        break;
                }
                // The link keyword is applied second, so and or or overrides any tL from the
                // operator, and then or else replaces tf; an if keyword changes neither.
                switch (Func)
                {
                    case "and":
                        tL = hclAND;
                        break;
                    case "or":
                        tL = hclOR;
                        break;
                    case "then":
                    case "true":
                        tf = hclTRUE;
                        break;
                    case "else":
                    case "false":
                        tf = hclFALSE;
                        break;
                }

                // A p bit resolves to functionTitleIndex, the parent index now being encoded.
                AddressInfo ainfo = new AddressInfo(this.Address.ToString(), functionTitleIndex);

                uint Addr = ainfo.getAddress(hcid);

                // tix is the address's position in one combined table. Slots below LED32_DSTATES
                // are this controller's own addresses, 0x14000000 | HCID << 12 | slot. Later slots
                // are the entries of passedRxAddrList, shifted up by LED32_DSTATES. An address
                // found nowhere leaves tix at 0.
                for (int i = 0; i < passedRxAddrList.Count + Utilities.LED32_DSTATES; i++)
                {
                    if (i < Utilities.LED32_DSTATES)
                    {
                        if ((0x14000000u | (uint)hcid << 12 | (uint)i) == Addr)
                        {
                            tix = (uint)i;
                            break;
                        }
                    }
                    else
                    {
                        if (passedRxAddrList[i - Utilities.LED32_DSTATES] == Addr)
                        {
                            tix = (uint)i;
                            break;
                        }
                    }
                }

                // tG is the number of bits the address names and tF is the first of them, so
                // 30x:1:4-6 gives tG 3 and tF 4; with no bits both stay 0.
                tG = (uint)ainfo.BitField.Count;
                if (tG != 0)
                {
                    tF = ainfo.BitField[0];
                }

                // A numeric constant is stored as it is; IsValid limits it to 0-255, so it sits
                // below the bit count in the top byte.
                if (NumericHelper.IsNumeric(Constant))
                {
                    gk = Convert.ToInt32(NumericHelper.Val(Constant));
                }
                else
                {
                    // An address constant is looked up only in passedRxAddrList. gk becomes the
                    // list position, shifted up by 8, with the constant's first bit in the low
                    // byte. If no entry matches, gk stays 0.
                    ainfo = new AddressInfo(Constant);
                    for (int i = 0; i < passedRxAddrList.Count; i++)
                    {
                        // The address is rebuilt as text: 14, the address as three hex digits and
                        // the index padded to three characters, then read as hex. Address 0x2A5
                        // with index 1 gives 0x142A5001, the same value getAddress produces.
                        if (passedRxAddrList[i] == Convert.ToUInt32("14" + Convert.ToString(Convert.ToInt64(ainfo.Address), 16).ToUpper().PadLeft(3, '0') + Convert.ToString(ainfo.Index).PadLeft(3, '0'), 16))
                        {
                            gk = (int)(((uint)i << 8) | ainfo.BitField[0]);
                            break;
                        }
                    }

                }
                
                // For example, Op == with link and, slot 3 and bit 5 gives 0x01010305, and word
                // two with one bit and constant 1 is 0x01000001.
                returnData[0] = (tf << 24) | (tL << 16) | (tix << 8) | tF;
                returnData[1] = (tG << 24) | (uint)gk;

                List<byte> returnValue = new List<byte>();
                returnValue.AddRange(BitConverter.GetBytes(returnData[0]));
                returnValue.AddRange(BitConverter.GetBytes(returnData[1]));
                return returnValue.ToArray();
            }
        }

    }

    /// <summary>
    /// Parses an address made of three characters, a digit and a bit part, such as 30x:1:4-6, into
    /// a 12-bit Address, an Index and a list of bit numbers; a string that does not match keeps the
    /// defaults and a null text.
    /// </summary>
    public class AddressInfo : IDisposable
    {
        public ushort Address { get; set; } = 0;
        public byte Index { get; set; } = 0;
        public List<byte> BitField { get; set; } = new List<byte>();
        private bool isVariable;
        private string _addressString;
        private bool Disposed;

        public AddressInfo(string AddressString, short functionIndex = 0)
        {

            // Only the first match counts, and it ends before a bracket, space or tab, so text
            // around it such as [30x:1:4] or a trailing comment is ignored.
            Match m = (new Regex(@"[a-f0-9xy]{3}:\d:\S+?(?=[\[\] \t]|$)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)).Match(AddressString);
            if (!m.Success) return;

            _addressString = m.Value;

            // Brackets are split away as well as colons, so bits holds the address, the index and
            // the bit part in that order.
            string[] bits = this._addressString.Split(new char[] { ':', ']', '[' }, StringSplitOptions.RemoveEmptyEntries);

            if (bits.Length == 0 || bits[0] == "") return;

            // A first segment ending in x and not starting with a is a variable address. Its first
            // two characters plus 0 are read as hex, so 30x becomes 0x300, and getAddress may swap
            // it for the controller ID.
            if (bits[0].ToLower().Last() == 'x' && bits[0].First() != 'a')
            {
                this.Address = Convert.ToUInt16(bits[0].Substring(0, 2) + "0", 16);
                isVariable = true;
            }
            else
            {
                // A segment that is not valid hex, such as one containing y, gives Address 0.
                if (!ushort.TryParse(bits[0], System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out ushort i)) {
                    this.Address = i;
                    this.Address = 0;
                }
                else
                {
                    this.Address = i;
                }
            }

            // Keeps Address within the 12 bits that getAddress shifts into bits 12 to 23.
            if (Address > 4095) Address = 0;

            // With fewer than three parts, Index stays 0 and BitField stays empty.
            if (bits.Length >= 3)
            {
                if (!byte.TryParse(bits[1], out byte c))
                {
                    this.Index = 0;
                }
                else
                {
                    this.Index = c;
                }

                // p takes its bit number from functionIndex, and a negative index maps to 0.
                if(bits[2] == "p")
                {
                    BitField.Add((byte)(functionIndex >= 0 ? functionIndex : 0));
                }
                else if (bits[2].Split(new char[] { '-' }).Length == 2)
                {
                    // A range adds every bit from the lower end to the higher end, so 8-5 gives 5,
                    // 6, 7 and 8; if either end is not a byte, parsing stops with BitField empty.
                    string[] rangeArray = bits[2].Split(new char[] { '-' });

                    byte start;
                    if (!byte.TryParse(rangeArray[0], out start)) return;
                    byte end;
                    if (!byte.TryParse(rangeArray[1], out end)) return;

                    // Range from least to greatest ("8-5" becomes 5-8)
                    if (start > end)
                    {
                        // Swaps the ends by reading the first text again into end.
                        start = end;
                        byte.TryParse(rangeArray[0], out end);
                    }

                    for (byte j = start; j <= end; j++)
                    {
                        BitField.Add(j);
                    }

                }
                else
                {
                    // Any other bit part is read as a single number, so 4 gives the one bit 4.
                    BitField.Add(Convert.ToByte(NumericHelper.Val(bits[2])));
                }
            }
        }

        /// <summary>
        /// Builds 0x14000000 + (address &lt;&lt; 12) + Index. For a variable 30x with index 2, HCID
        /// 0x305 shares the top eight bits (0x30), so the result is 0x14305002; HCID 0x410 does
        /// not, so the result is 0x14300002.
        /// </summary>
        public uint getAddress(ushort HCID)
        {
            uint atmpAddress = this.Address;

            if (isVariable)
            {
                if (Address >> 4 == HCID >> 4)
                {
                    // If we are a variable address, but have a match in the "x" bit, then return the HighDRID variable address
                    return 0x14000000u + (Convert.ToUInt32(HCID) << 12) + this.Index;
                }
            }
            // Otherwise, pop the Address right back as is as directly addressable.
            return 0x14000000u + (atmpAddress << 12) + this.Index;
        }
        /// <summary>
        /// Returns the matched text, or null when the constructor found no match.
        /// </summary>
        public override String ToString()
        {
            return _addressString;
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            // After the first call BitField is null, so getBin, IsValid and other readers of
            // BitField must not use this object again; later calls do nothing.
            if (Disposed)
            {
            }
            else
            {
                BitField = null;
                Disposed = true;
            }

        }
    }

    // This is for the code editor's autocompleter.  It gets the top level address labels.
    public class AutocompleteAddress : IDisposable
    {
        // we use this as an arbitrary tag for whether the item is in the editors "code" tab.
        public string Title { get; set; } = "";
        public bool SelectedTab { get; set; }
        private Boolean Disposed = false;

        // Address and Value are two alternatives.  Address is if it's of the format ABC:0:p (relative device real or virtual) address is null if it's a #defined value
        public AddressInfo Address { get; set; }
        // Value of the address is if it's a #define or on a documentation line of an existing device line, it's a string
        public string Value { get; set; }
        // Description is in both cases, a description of the value if it's #defined
        public string Description { get; set; }
        public AutocompleteTableType TableType { get; set; }
        // Title and address or value together: the same name may stand for another value.
        public string Key => Title + " " + getValidString();

        // This constructor is for the collection of names in the dropdown once you add a "."
        public AutocompleteAddress(string AddressLine, bool selectedTab = false)
        {
            // The line x "Door" 30x:1:4 // front door gives Title Door, an Address for 30x:1:4 and
            // Description front door; the first word is not read.
            this.SelectedTab = selectedTab;

            // zero our description so it doesn't return null
            this.Description = "";

            // check for comments
            if (AddressLine.Contains("//"))
            {
                // grab the comment
                this.Description = AddressLine.Substring(AddressLine.IndexOf("//") + 2).Trim();
                // and remove it from the rest of the line
                AddressLine = AddressLine.Substring(0, AddressLine.IndexOf("//")).Trim();
            }

            // An empty separator array splits on any whitespace.
            string[] str = AddressLine.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

            // Lines with fewer than three words keep an empty Title and get neither Address nor
            // Value.
            if (str.Length >= 3)
            {
                this.Title = str[1].Trim("\"".ToCharArray());

                // Exactly two colons marks an address; any other third word, such as a number, is
                // kept as Value text.
                if (str[2].ToCharArray().Where(c => c == ':').Count() == 2)
                {
                    this.Address = new AddressInfo(str[2].ToLower());
                }
                else
                {
                    this.Value = str[2];
                }
            }
        }

        // This is the catch all constructor
        public AutocompleteAddress(string Title, AddressInfo Address, string Value, string Description, bool SelectedTab)
        {
            this.Title = Title;
            this.Address = Address;
            this.Value = Value;
            this.Description = Description;
            this.SelectedTab = SelectedTab;
        }

        /// <summary>
        /// Key uses this, so two entries with the same Title but different addresses or values get
        /// different keys.
        /// </summary>
        public string getValidString()
        {
            if (this.Address == null) return this.Value;
            return this.Address.ToString();
        }

        public void Dispose()
        {
            // Check to see if Dispose has already been called.
            if (!this.Disposed)
            {
                // Call the Dispose method of the class itself
                if (this.Address != null) this.Address.Dispose();
                // Mark the object as disposed
                this.Disposed = true;
            };
        }

        // Our clone method for the PatternEditor
        public AutocompleteAddress Clone()
        {
            // The clone shares this object's AddressInfo rather than copying it, so disposing
            // either one leaves the other's Address with a null BitField.
            return new AutocompleteAddress(this.Title, this.Address, this.Value, this.Description, this.SelectedTab);
        }
    }

    /// <summary>
    /// Only one table type is defined.
    /// </summary>
    public enum AutocompleteTableType { FileAddress }

    /// <summary>
    /// Holds one 32-bit device address, with the controller ID in bits 12 to 23, and writes or
    /// rewrites it for a given controller.
    /// </summary>
    public class statusRecord
    {
        public uint Addr { get; set; } = 0;

        // Our constructor
        public statusRecord(statusRecord s)
        {
            this.Addr = s.Addr;
        }

        public statusRecord(uint Address)
        {
            this.Addr = Address;
        }

        /// <summary>
        /// When ThisBINnumber is above 0 and the address belongs to HCID, the number is ORed in
        /// from bit 12 up. Addr 0x14300002 with HCID 0x300 and bin 5 gives 0x14305002. The four
        /// bytes come out in the machine's order.
        /// </summary>
        public byte[] getBytes(ushort HCID, byte ThisBINnumber)
        {
            List<byte> addrByte = new List<byte>();
            if (ThisBINnumber > 0 && ((int)((Addr >> 12) & 0xFFF) == HCID))
            {
                addrByte.AddRange(BitConverter.GetBytes(Addr | ((uint)ThisBINnumber << 12)));
            }
            else
            {
                addrByte.AddRange(BitConverter.GetBytes(Addr));
            }
            return addrByte.ToArray();
        }


        // This is a kludge since it ignores the hub part of the address.  Careful!
        public bool AddressMatch(string AddressString)
        {
            // Compares against the hex digits after the first two, so Addr 0x14305002 matches 305
            // and 30500; an AddressString longer than six characters makes Substring throw.
            return (AddressString.ToLower() == this.Addr.ToString("x8").Substring(2, AddressString.Length));
        }

        // This updates the HighDRID part of the address so if we're updating the HighDRID (say from 0100 to 0200), then update all corresponding rules to reflect that.
        public void AddressUpdate(ushort newHID)
        {
            //First check whether the top part of the address holds all bits of the top part of the new address, if so replace.
            if (((this.Addr >> 16) & (uint)(newHID >> 4)) == (uint)(newHID >> 4))
                this.Addr = (this.Addr & 0xFF000FFF) | ((uint)newHID << 12);
        }
        /// <summary>
        /// Reads a 0x-prefixed string as hex and anything else as decimal, so 0x1F and 31 both give
        /// 31; text that is neither throws a FormatException.
        /// </summary>
        private int parseStringInt32(string StringValue)
        {
            if (StringValue.ToLower().StartsWith("0x"))
            {
                return Convert.ToInt32(StringValue.Substring(2), 16);
            }
            return Convert.ToInt32(StringValue, 10);
        }
    }
}
