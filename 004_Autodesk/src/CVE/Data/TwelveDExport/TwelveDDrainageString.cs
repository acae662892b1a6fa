/*
 * Holds a drainage string for export: an ordered vertex list plus pit, pipe, property-control and
 * house-connection records, and turns the vertices, pits and pipes into a string drainage text
 * chunk. Callers fill the lists through the live collections the properties return, then call
 * GetOutputChunk or Write, which builds the whole chunk in one StringBuilder. The record kinds are
 * mutable structs whose Set methods store a value and raise the matching Read flag. Clear empties
 * each list and the attribute containers the records reference, then passes on to the base
 * element's Clear.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ignytion.Math.Core;
using Ignytion.Math.Geometry2D;
using Autodesk.CVE.Data.TwelveD;

namespace Autodesk.CVE.Data.TwelveDExport;

/// <summary>
/// Both constructors create the five lists through Initialize, so none of them is null after
/// construction.
/// </summary>
public class TwelveDDrainageString : TwelveDElement
{
    /// <summary>
    /// Vertices of the string in order; each Record becomes one line of the data block, and the
    /// same list is handed out through Data.
    /// </summary>
    private List<Record> _data;

    /// <summary>
    /// Pits are written after the data block, one pit block each, in list order.
    /// </summary>
    private List<PitRecord> _pits;

    /// <summary>
    /// Pipes are written after all pits, one pipe block each, in list order.
    /// </summary>
    private List<PipeRecord> _pipes;

    /// <summary>
    /// Kept with the other records and emptied by Clear, together with each record's attribute
    /// container.
    /// </summary>
    private List<PropertyControlRecord> _propertyControls;

    private List<HouseConnectionRecord> _houseConnections;

    /// <summary>
    /// Exposes the live vertex list, so items added through it show up in GetCoordinateArray and in
    /// the output chunk.
    /// </summary>
    public IList<Record> Data => _data;

    public bool ReadOutfall { get; set; }

    /// <summary>
    /// Written on the outfall line with invariant culture, so the decimal separator is a point
    /// whatever the thread culture is.
    /// </summary>
    public double Outfall { get; set; }

    public bool ReadFlowDirection { get; set; }

    /// <summary>
    /// Written as a plain integer on the flow_direction line.
    /// </summary>
    public int FlowDirection { get; set; }

    /// <summary>
    /// The list holds structs, so indexing it returns a copy; fill a record in a local and then add
    /// it or assign it back by index, or the change is lost.
    /// </summary>
    public List<PitRecord> Pits => _pits;

    public List<PipeRecord> Pipes => _pipes;

    public List<PropertyControlRecord> PropertyControls => _propertyControls;

    public List<HouseConnectionRecord> HouseConnections => _houseConnections;

    public override TwelveDElementType ElementType => TwelveDElementType.TwelveDDrainageString;

    public TwelveDDrainageString()
    {
        Initialize();
    }

    /// <summary>
    /// The base constructor takes the option before Initialize runs and creates the lists.
    /// </summary>
    public TwelveDDrainageString(OptionString option)
        : base(option)
    {
        Initialize();
    }

    /// <summary>
    /// Shared by both constructors; allocating fresh empty lists here means no method has to guard
    /// against null collections.
    /// </summary>
    private void Initialize()
    {
        _data = new List<Record>();
        _pits = new List<PitRecord>();
        _pipes = new List<PipeRecord>();
        _propertyControls = new List<PropertyControlRecord>();
        _houseConnections = new List<HouseConnectionRecord>();
    }

    /// <summary>
    /// Empties local state first and then calls the base Clear; clearListItems is only passed on to
    /// the base.
    /// </summary>
    public override void Clear(bool clearListItems)
    {
        _data.Clear();
        // foreach yields copies of the struct, but AttributeContainer is a reference, so Clear
        // still empties the container the stored record points to; records with a null container
        // are skipped.
        foreach (PitRecord pit in _pits)
        {
            pit.AttributeContainer?.Clear();
        }
        _pits.Clear();
        foreach (PipeRecord pipe in _pipes)
        {
            pipe.AttributeContainer?.Clear();
        }
        _pipes.Clear();
        foreach (PropertyControlRecord propertyControl in _propertyControls)
        {
            propertyControl.AttributeContainer?.Clear();
        }
        _propertyControls.Clear();
        foreach (HouseConnectionRecord houseConnection in _houseConnections)
        {
            houseConnection.AttributeContainer?.Clear();
        }
        _houseConnections.Clear();
        base.Clear(clearListItems);
    }

    /// <summary>
    /// Gets a string object's coordinate.
    /// </summary>
    public override Vec3D GetCoordinate(int index)
    {
        // Relies on the list indexer, so an index outside 0 to Count-1 throws
        // ArgumentOutOfRangeException.
        return _data[index].Coordinate;
    }

    /// <summary>
    /// Gets the coordinate array.
    /// </summary>
    public override double[] GetCoordinateArray()
    {
        // Flat array of three doubles per vertex in X, Y, Z order; two vertices give six entries,
        // with the second vertex starting at index 3.
        var b = new double[_data.Count * 3];

        for (int i = 0, c = 0; i < _data.Count; i++, c += 3)
        {
            b[c] = _data[i].Coordinate.X;
            b[c + 1] = _data[i].Coordinate.Y;
            b[c + 2] = _data[i].Coordinate.Z;
        }
        return b;
    }

    /// <summary>
    /// Gets the coordinate array.
    /// Assumes that the defaultZ value is a replacement for the -999/-999.9 Z coordinate value.
    /// </summary>
    public override double[] GetCoordinateArray(double defaultZ)
    {
        var b = new double[_data.Count * 3];

        for (int i = 0, c = 0; i < _data.Count; i++, c += 3)
        {
            double h = _data[i].Coordinate.Z;
            // Only Z values exactly equal to -999.0 or -999.9 are replaced; (10, 20, -999.9) with
            // defaultZ 5 yields 10, 20, 5, while a Z of -999.5 is kept as it is.
            if ((h == -999.0) || (h == -999.9))
            {
                h = defaultZ;
            }

            b[c] = _data[i].Coordinate.X;
            b[c + 1] = _data[i].Coordinate.Y;
            b[c + 2] = h;
        }
        return b;
    }

    /// <summary>
    /// Writes output chunk for the string object to the specified StreamWriter.
    /// </summary>
    /// <param name="writer">StreamWriter to which the string object should be written</param>
    /// <returns>True if successfull</returns>
    public override bool Write(StreamWriter writer)
    {
        // Builds the full chunk first and writes it in one call; the method returns true every
        // time, and any exception from the writer propagates.
        writer.Write(GetOutputChunk());

        return true;
    }

    public override string GetOutputChunk()
    {
        // Keys are left-aligned by padding to this width; flow_direction is fourteen characters
        // long, so every header value starts in the same column, and "name" gets ten trailing
        // spaces.
        int padLength = 14;

        var sb = new StringBuilder();
        // Comments from the base element go before the block opens.
        sb.Append(GetFormattedComments());
        // Every line ends in an explicit carriage return and line feed, so the chunk is the same
        // on every platform regardless of Environment.NewLine.
        sb.Append("string drainage {\r\n");
        sb.AppendFormat("  {0} \"{1}\"\r\n", "name".PadRight(padLength), LocalStringOption.Name);
        // The chainage line is written as a constant 0.
        sb.AppendFormat("  {0} {1}\r\n", "chainage".PadRight(padLength), "0");
        // Any breakline value other than Point is written as line.
        if (Breakline == BreaklineType.Point)
        {
            sb.AppendFormat("  {0} {1}\r\n", "breakline".PadRight(padLength), "point");
        }
        else
        {
            sb.AppendFormat("  {0} {1}\r\n", "breakline".PadRight(padLength), "line");
        }
        sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "  {0} {1}\r\n", "outfall".PadRight(padLength), Outfall);
        sb.AppendFormat("  {0} {1}\r\n", "flow_direction".PadRight(padLength), FlowDirection);
        sb.Append("\r\n");
        sb.Append("  data {\r\n");
        for (int i = 0; i < _data.Count; i++)
        {
            Record r = _data[i];
            // Each vertex becomes X Y Z radius bulge; coordinates use fixed-point with eight
            // decimals and invariant culture, so an X of 1.5 is written 1.50000000, and the bulge
            // flag is written as 1 or 0.
            sb.AppendFormat("    {0} {1} {2} {3} {4}\r\n",
                r.Coordinate.X.ToString("F8", System.Globalization.CultureInfo.InvariantCulture),
                r.Coordinate.Y.ToString("F8", System.Globalization.CultureInfo.InvariantCulture),
                r.Coordinate.Z.ToString("F8", System.Globalization.CultureInfo.InvariantCulture),
                r.Radius.ToString(System.Globalization.CultureInfo.InvariantCulture), r.Bulge ? "1" : "0");
        }
        sb.Append("  }\r\n");

        // Pit and pipe keys are padded to 13, the length of road_chainage and flow_velocity, so
        // values line up inside their blocks.
        padLength = 13;
        foreach (PitRecord p in _pits)
        {
            sb.Append("  pit {\r\n");
            // Text fields are placed between double quotes as they are; a null Name is formatted
            // as empty, giving a pair of empty quotes.
            sb.AppendFormat("    {0} \"{1}\"\r\n", "name".PadRight(padLength), p.Name);
            sb.AppendFormat("    {0} \"{1}\"\r\n", "type".PadRight(padLength), p.TypeName);
            sb.AppendFormat("    {0} \"{1}\"\r\n", "road_name".PadRight(padLength), p.RoadName);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "road_chainage".PadRight(padLength), p.RoadChainage);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "diameter".PadRight(padLength), p.Diameter);
            // IsFloating is written as yes or no, not as 1 or 0 like the vertex bulge flag.
            sb.AppendFormat("    {0} {1}\r\n", "floating".PadRight(padLength), p.IsFloating ? "yes" : "no");
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "hgl".PadRight(padLength), p.Hgl);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "chainage".PadRight(padLength), p.Chainage);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "ip".PadRight(padLength), p.Ip);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "ratio".PadRight(padLength), p.Ratio);
            // The pit position uses the same F8 invariant formatting as the data block.
            sb.AppendFormat("    {0} {1}\r\n", "x".PadRight(padLength),
                p.Coordinate.X.ToString("F8", System.Globalization.CultureInfo.InvariantCulture));
            sb.AppendFormat("    {0} {1}\r\n", "y".PadRight(padLength),
                p.Coordinate.Y.ToString("F8", System.Globalization.CultureInfo.InvariantCulture));
            sb.AppendFormat("    {0} {1}\r\n", "z".PadRight(padLength),
                p.Coordinate.Z.ToString("F8", System.Globalization.CultureInfo.InvariantCulture));
            // The property pattern matches only a non-null container whose IsEmpty is false, so a
            // record without attributes adds nothing before its closing brace.
            if (p.AttributeContainer is { IsEmpty: false })
            {
                sb.Append(p.AttributeContainer.AsString(4));
            }
            sb.Append("  }\r\n");
        }

        // Pipe numbers use invariant culture with default double formatting rather than the F8
        // format used for coordinates.
        padLength = 13;
        foreach (PipeRecord p in _pipes)
        {
            sb.Append("  pipe {\r\n");
            sb.AppendFormat("    {0} \"{1}\"\r\n", "name".PadRight(padLength), p.Name);
            sb.AppendFormat("    {0} \"{1}\"\r\n", "type".PadRight(padLength), p.TypeName);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "diameter".PadRight(padLength), p.Diameter);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "us_level".PadRight(padLength), p.UsLevel);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "ds_level".PadRight(padLength), p.DsLevel);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "us_hgl".PadRight(padLength), p.UsHgl);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "ds_hgl".PadRight(padLength), p.DsHgl);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "flow_velocity".PadRight(padLength), p.FlowVelocity);
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "    {0} {1}\r\n", "flow_volume".PadRight(padLength), p.FlowVolume);
            if (p.AttributeContainer is { IsEmpty: false })
            {
                sb.Append(p.AttributeContainer.AsString(4));
            }
            sb.Append("  }\r\n");
        }

        // Closes the drainage block and adds a blank line that separates it from the next chunk.
        sb.Append("}\r\n\r\n");

        return sb.ToString();
    }

    /// <summary>
    /// One vertex of the string: its position plus the radius and bulge flag written at the end of
    /// its data line.
    /// </summary>
    public struct Record
    {
        public bool Bulge;

        public Vec3D Coordinate;

        public double Radius;

        public Record(Vec3D coordinate, double radius, bool bulge)
        {
            Coordinate = coordinate;
            Radius = radius;
            Bulge = bulge;
        }
    }

    /// <summary>
    /// Each value has a paired Read flag that its setter raises, so a default PitRecord has every
    /// flag false and null strings.
    /// </summary>
    public struct PitRecord
    {
        public NamedAttributeContainer AttributeContainer;

        public bool ReadCoordinate;

        public Vec3D Coordinate;

        public bool ReadDiameter;

        public double Diameter;

        public bool ReadIp;

        public double Ip;

        public bool ReadIsFloating;

        public bool IsFloating;

        public bool ReadName;

        public string Name;

        public bool ReadChainage;

        public double Chainage;

        public bool ReadHgl;

        public double Hgl;

        public bool ReadRatio;

        public double Ratio;

        public bool ReadRoadChainage;

        public double RoadChainage;

        public bool ReadRoadName;

        public string RoadName;

        public bool ReadTypeName;

        public string TypeName;

        /// <summary>
        /// Unlike the other setters, this one has no Read flag to raise.
        /// </summary>
        public void SetAttributeContainer(NamedAttributeContainer container)
        {
            AttributeContainer = container;
        }

        public void SetCoordinate(Vec3D coordinate)
        {
            Coordinate = coordinate;
            ReadCoordinate = true;
        }

        public void SetName(string name)
        {
            Name = name;
            ReadName = true;
        }

        public void SetRoadName(string name)
        {
            RoadName = name;
            ReadRoadName = true;
        }

        public void SetType(string type)
        {
            TypeName = type;
            ReadTypeName = true;
        }

        public void SetIsFloating(bool isFloating)
        {
            IsFloating = isFloating;
            ReadIsFloating = true;
        }

        public void SetChainage(double value)
        {
            Chainage = value;
            ReadChainage = true;
        }

        public void SetHgl(double value)
        {
            Hgl = value;
            ReadHgl = true;
        }

        public void SetRoadChainage(double value)
        {
            RoadChainage = value;
            ReadRoadChainage = true;
        }

        public void SetDiameter(double value)
        {
            Diameter = value;
            ReadDiameter = true;
        }
        
        public void SetIp(double value)
        {
            Ip = value;
            ReadIp = true;
        }

        public void SetRatio(double value)
        {
            Ratio = value;
            ReadRatio = true;
        }
    }

    /// <summary>
    /// Follows the same pairing of values and Read flags as PitRecord; its attribute container is
    /// appended to the pipe block when it is not empty.
    /// </summary>
    public struct PipeRecord
    {
        public NamedAttributeContainer AttributeContainer;

        public bool ReadDiameter;

        public double Diameter;

        public bool ReadDsHgl;

        public double DsHgl;

        public bool ReadDsLevel;

        public double DsLevel;

        public bool ReadFlowVelocity;

        public double FlowVelocity;

        public bool ReadFlowVolume;

        public double FlowVolume;

        public bool ReadName;

        public string Name;

        public bool ReadTypeName;

        public string TypeName;

        public bool ReadUsHgl;

        public double UsHgl;

        public bool ReadUsLevel;

        public double UsLevel;

        public void SetAttributeContainer(NamedAttributeContainer container)
        {
            AttributeContainer = container;
        }

        public void SetName(string name)
        {
            Name = name;
            ReadName = true;
        }

        public void SetType(string type)
        {
            TypeName = type;
            ReadTypeName = true;
        }

        public void SetDiameter(double value)
        {
            Diameter = value;
            ReadDiameter = true;
        }

        public void SetUsLevel(double value)
        {
            UsLevel = value;
            ReadUsLevel = true;
        }

        public void SetDsLevel(double value)
        {
            DsLevel = value;
            ReadDsLevel = true;
        }

        public void SetUsHgl(double value)
        {
            UsHgl = value;
            ReadUsHgl = true;
        }

        public void SetDsHgl(double value)
        {
            DsHgl = value;
            ReadDsHgl = true;
        }

        public void SetFlowVelocity(double value)
        {
            FlowVelocity = value;
            ReadFlowVelocity = true;
        }

        public void SetFlowVolume(double value)
        {
            FlowVolume = value;
            ReadFlowVolume = true;
        }
    }

    /// <summary>
    /// Besides its single values, this record carries its own list of vertex records in Data.
    /// </summary>
    public struct PropertyControlRecord
    {
        public NamedAttributeContainer AttributeContainer;

        public List<Record> Data;

        public bool ReadCoordinate;

        public Vec3D Coordinate;

        public bool ReadBoundary;

        public double Boundary;

        public bool ReadChainage;

        public double Chainage;

        public bool ReadColorName;

        public string ColorName;

        public bool ReadCover;

        public double Cover;

        public bool ReadDiameter;

        public double Diameter;

        public bool ReadGrade;

        public double Grade;

        public bool ReadIp;

        public double Ip;

        public bool ReadName;

        public string Name;

        public bool ReadRatio;

        public double Ratio;

        public bool ReadStartLevel;

        public double StartLevel;

        public void SetAttributeContainer(NamedAttributeContainer container)
        {
            AttributeContainer = container;
        }

        /// <summary>
        /// Stores the list reference itself and raises no Read flag, so later changes to that list
        /// are seen through Data.
        /// </summary>
        public void SetData(List<Record> data)
        {
            Data = data;
        }

        public void SetCoordinate(Vec3D coordinate)
        {
            Coordinate = coordinate;
            ReadCoordinate = true;
        }

        public void SetName(string name)
        {
            Name = name;
            ReadName = true;
        }

        public void SetColor(string colorName)
        {
            ColorName = colorName;
            ReadColorName = true;
        }

        public void SetChainage(double value)
        {
            Chainage = value;
            ReadChainage = true;
        }

        public void SetDiameter(double value)
        {
            Diameter = value;
            ReadDiameter = true;
        }

        public void SetIp(double value)
        {
            Ip = value;
            ReadIp = true;
        }

        public void SetRatio(double value)
        {
            Ratio = value;
            ReadRatio = true;
        }

        public void SetGrade(double value)
        {
            Grade = value;
            ReadGrade = true;
        }

        public void SetCover(double value)
        {
            Cover = value;
            ReadCover = true;
        }

        public void SetBoundary(double value)
        {
            Boundary = value;
            ReadBoundary = true;
        }

        public void SetStartLevel(double value)
        {
            StartLevel = value;
            ReadStartLevel = true;
        }
    }
    
    /// <summary>
    /// Uses the same pairing of values and Read flags; Hcb is the only integer value, and IsRight
    /// the only boolean value apart from the Read flags.
    /// </summary>
    public struct HouseConnectionRecord
    {
        public NamedAttributeContainer AttributeContainer;

        public bool ReadAdoptedLevel;

        public double AdoptedLevel;

        public bool ReadBushName;

        public string BushName;

        public bool ReadChainage;

        public double Chainage;

        public bool ReadColorName;

        public string ColorName;

        public bool ReadCoordinate;

        public Vec3D Coordinate;

        public bool ReadDepth;

        public double Depth;

        public bool ReadDiameter;

        public double Diameter;

        public bool ReadGrade;

        public double Grade;

        public bool ReadHcb;

        public int Hcb;

        public bool ReadIp;

        public double Ip;

        public bool ReadIsRight;

        public bool IsRight;

        public bool ReadLength;

        public double Length;

        public bool ReadLevel;

        public double Level;

        public bool ReadMaterialName;

        public string MaterialName;

        public bool ReadName;

        public string Name;

        public bool ReadRatio;

        public double Ratio;

        public bool ReadTypeName;

        public string TypeName;

        public void SetAttributeContainer(NamedAttributeContainer container)
        {
            AttributeContainer = container;
        }

        public void SetCoordinate(Vec3D coordinate)
        {
            Coordinate = coordinate;
            ReadCoordinate = true;
        }

        public void SetName(string name)
        {
            Name = name;
            ReadName = true;
        }

        public void SetType(string type)
        {
            TypeName = type;
            ReadTypeName = true;
        }

        public void SetColor(string colorName)
        {
            ColorName = colorName;
            ReadColorName = true;
        }

        public void SetMaterial(string material)
        {
            MaterialName = material;
            ReadMaterialName = true;
        }

        public void SetBush(string bush)
        {
            BushName = bush;
            ReadBushName = true;
        }

        public void SetChainage(double value)
        {
            Chainage = value;
            ReadChainage = true;
        }

        public void SetDiameter(double value)
        {
            Diameter = value;
            ReadDiameter = true;
        }

        public void SetIp(double value)
        {
            Ip = value;
            ReadIp = true;
        }

        public void SetRatio(double value)
        {
            Ratio = value;
            ReadRatio = true;
        }

        public void SetHcb(int value)
        {
            Hcb = value;
            ReadHcb = true;
        }

        public void SetGrade(double value)
        {
            Grade = value;
            ReadGrade = true;
        }

        public void SetLength(double value)
        {
            Length = value;
            ReadLength = true;
        }

        public void SetDepth(double value)
        {
            Depth = value;
            ReadDepth = true;
        }

        public void SetLevel(double value)
        {
            Level = value;
            ReadLevel = true;
        }

        public void SetAdoptedLevel(double value)
        {
            AdoptedLevel = value;
            ReadAdoptedLevel = true;
        }

        public void SetIsRight(bool isRight)
        {
            IsRight = isRight;
            ReadIsRight = true;
        }
    }
}
