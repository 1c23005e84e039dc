/*
 * Describes a platform class by its name, class id, family and subfamily lists, and an array of
 * values. Its helpers search it, check whether the values agree, render it as one comma-separated
 * line, and collapse a list of identical strings. Every string comparison here ignores case.
 */
namespace SDKManager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class PlatformClassId
    {
        public String Name { get; set; }
        public String ClassId { get; set; }
        public List<String> Families { get; set; }
        public List<String> SubFamilies { get; set; }
        public String[] Values { get; set; }

        // string comparison ignoring character case
        public Boolean Contains(String str)
        {
            // Returns true when Helper.Contains, with its flag set to true, finds str in any of
            // the five members. Evaluation stops at the first match.
            if (Helper.Contains(this.Name, str, true)
                || Helper.Contains(this.ClassId, str, true)
                || Helper.Contains(this.Families, str, true)
                || Helper.Contains(this.SubFamilies, str, true) 
                || Helper.Contains(this.Values, str, true))
            {
                return true;
            }

            return false;
        }

        
        /// <summary>
        /// Returns true as soon as a value differs from the one before it, ignoring case. Null,
        /// empty or single-element arrays give false. Example: for {"A","a","B"} it compares A with
        /// A, then A with a, then a with B, and returns true at B.
        /// </summary>
        public Boolean HasDifference()
        {
            if (this.Values == null || this.Values.Length == 0)
            {
                return false;
            }

            Boolean differ = false;

                String oldV = this.Values[0];
            foreach (String str in this.Values)
            {
                if(String.Compare(oldV, str, true) != 0)
				    {
                    differ = true;
                    break;
				    }

                oldV = str;
            }

            return differ;
        }

        
        public override String ToString()
        {
            // Example: Name X, ClassId 1, Families {f1,f2}, SubFamilies {s} and Values {v1,v2}
            // give X,1,f1;f2,s,v1,v2. An empty list adds nothing, not even its comma. A null list
            // or array throws.
            StringBuilder br = new StringBuilder();
            br.AppendFormat( "{0},",this.Name);
            br.AppendFormat("{0},", this.ClassId);
            //collect Families 

            for(int index=0; index <  this.Families.Count;index++)
            {
                if(index != this.Families.Count-1)
                {
                    br.AppendFormat("{0};", this.Families[index]);
                }
                else
                {
                    br.AppendFormat("{0},", this.Families[index]);
                }
            }

            //collect subfamaily
            for (int index = 0; index < this.SubFamilies.Count; index++)
            {
                if (index != this.SubFamilies.Count - 1)
                {
                    br.AppendFormat("{0};", this.SubFamilies[index]);
                }
                else
                {
                    br.AppendFormat("{0},", this.SubFamilies[index]);
                }
            }

            // Values are separated by commas with none after the last, so the line ends without a
            // trailing comma.
            for (int index = 0; index < this.Values.Length; index++)
            {
                if (index != this.Values.Length - 1)
                {
                    br.AppendFormat("{0},", this.Values[index]);
                }
                else
                {
                    br.AppendFormat("{0}", this.Values[index]);
                }
            }

            return br.ToString();
        }

        /// <summary>
        /// Collapses the list in place to its first entry, but only when every entry equals the
        /// first ignoring case, and returns whether it did so. Example: {"x","X"} becomes {"x"} and
        /// returns true. {"x","y"} is left unchanged and returns false, as are null and lists with
        /// fewer than two entries.
        /// </summary>
        public static Boolean  RemoveDuplicates(List<String> strList)
        {
            if (strList != null && strList.Count > 1)
            {
                String firstItem = strList[0];

                Predicate<String> condition = (String str) =>
                {
                    if (String.Compare(firstItem, str, true) == 0)
                    {
                        return true;
                    }
                    return false;
                };

                List<String> matches = strList.FindAll(condition);
                if (matches.Count == strList.Count)
                {
                    // delete all but first one
                    strList.RemoveRange(1,strList.Count-1);
                    return true;
                }
            }

            return false;
        }

    }
}
