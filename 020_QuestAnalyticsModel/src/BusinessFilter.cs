/*
 * Classifies a relative date filter and precomputes the period lists a query needs for it. The
 * filter holds a first and a second operator/date-part pair, each with a count. SetBizFilterType
 * matches the pairs against fixed combinations, records the result in BizFilterType and, for the
 * "last N" cases, fills the year, month or quarter lists from the current date. Those lists are
 * built by getNYearsList, getNMonthsList and getLastNQuarterCondition. GetXml and Load round-trip
 * only the two pairs and their counts, so SetBizFilterType must be called again after Load to
 * rebuild the lists. Clone gives a copy whose lists are independent of the source.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.Model.Enums;
using System.Xml;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public partial class BusinessFilter : IComponentXML
    {
        /// <summary>
        /// First operator/date-part pair. It decides the branch in SetBizFilterType, and
        /// NvalueFirst is the count for the LastN year, quarter and month cases.
        /// </summary>
        public BusinessFilterOperator OprFirst { get; set; }
        public DateParts DatePartFirst { get; set; }
        public long NvalueFirst = 0;
        public List<int> YearFirstNList = new List<int>();

        /// <summary>
        /// Second pair. SetBizFilterType reads it only when the first date part is Quarter or
        /// Month; NvalueSecond is the count for the year list built in those branches.
        /// </summary>
        public BusinessFilterOperator OprSecond { get; set; }
        public DateParts DatePartSecond { get; set; }
        public long NvalueSecond = 0;
        public List<int> YearSecondNList = new List<int>();
        /// <summary>
        /// SetBizFilterType fills only MonthFirstNList. MonthSecondNList is never computed here and
        /// is only copied in Clone.
        /// </summary>
        public List<int> MonthFirstNList = new List<int>();
        public List<int> MonthSecondNList = new List<int>();
        /// <summary>
        /// Maps a year to its quarter labels ("Q1" to "Q4"). It is filled only for the LastNQuarter
        /// case.
        /// </summary>
        public Dictionary<int, List<string>> QuarterNList = new Dictionary<int, List<string>>();

        /// <summary>
        /// Stays ThisYear until SetBizFilterType runs, even if the pairs describe something else.
        /// </summary>
        public BizFilterExpType BizFilterType = BizFilterExpType.ThisYear;

        #region Functions
        /// <summary>
        /// Branches are tested in order and the first match wins. The three Year branches look only
        /// at the first pair, so any second pair is ignored for them. Lists are recomputed only in
        /// the branches that need them, and stale lists from an earlier call are left as they were.
        /// </summary>
        public BizFilterExpType SetBizFilterType(int startOfYear)
        {
            if (OprFirst == BusinessFilterOperator.This && DatePartFirst == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.ThisYear;
            }
            else if (OprFirst == BusinessFilterOperator.Last && DatePartFirst == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastYear;
            }
            else if (OprFirst == BusinessFilterOperator.LastN && DatePartFirst == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastNYears;
                YearFirstNList = this.getNYearsList(NvalueFirst, startOfYear);
            }
            else if (OprFirst == BusinessFilterOperator.This && DatePartFirst == DateParts.Quarter && OprSecond == BusinessFilterOperator.This && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.ThisQuarterThisYear;
            }
            else if (OprFirst == BusinessFilterOperator.This && DatePartFirst == DateParts.Quarter && OprSecond == BusinessFilterOperator.Last && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.ThisQuarterLastYear;
            }
            else if (OprFirst == BusinessFilterOperator.This && DatePartFirst == DateParts.Quarter && OprSecond == BusinessFilterOperator.LastN && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.ThisQuarterLastNYear;
                YearSecondNList = this.getNYearsList(NvalueSecond, startOfYear);
            }
            else if (OprFirst == BusinessFilterOperator.Last && DatePartFirst == DateParts.Quarter && OprSecond == BusinessFilterOperator.This && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastQuarterThisYear;
            }
            else if (OprFirst == BusinessFilterOperator.Last && DatePartFirst == DateParts.Quarter && OprSecond == BusinessFilterOperator.Last && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastQuarterLastYear;
            }
            else if (OprFirst == BusinessFilterOperator.Last && DatePartFirst == DateParts.Quarter && OprSecond == BusinessFilterOperator.LastN && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastQuarterLastNYear;
                YearSecondNList = this.getNYearsList(NvalueSecond, startOfYear);
            }
            else if (OprFirst == BusinessFilterOperator.LastN && DatePartFirst == DateParts.Quarter)
            {
                // Matches any second pair. NvalueFirst is narrowed to int for the quarter
                // calculation.
                BizFilterType = BizFilterExpType.LastNQuarter;
                QuarterNList = this.getLastNQuarterCondition((int)NvalueFirst, startOfYear);
            }
            else if (OprFirst == BusinessFilterOperator.This && DatePartFirst == DateParts.Month && OprSecond == BusinessFilterOperator.This && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.ThisMonthThisYear;
            }
            else if (OprFirst == BusinessFilterOperator.This && DatePartFirst == DateParts.Month && OprSecond == BusinessFilterOperator.Last && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.ThisMonthLastYear;
            }
            else if (OprFirst == BusinessFilterOperator.This && DatePartFirst == DateParts.Month && OprSecond == BusinessFilterOperator.LastN && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.ThisMonthLastNYear;
                YearSecondNList = this.getNYearsList(NvalueSecond, startOfYear);
            }
            else if (OprFirst == BusinessFilterOperator.Last && DatePartFirst == DateParts.Month && OprSecond == BusinessFilterOperator.This && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastMonthThisYear;
            }
            else if (OprFirst == BusinessFilterOperator.Last && DatePartFirst == DateParts.Month && OprSecond == BusinessFilterOperator.Last && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastMonthLastYear;
            }
            else if (OprFirst == BusinessFilterOperator.Last && DatePartFirst == DateParts.Month && OprSecond == BusinessFilterOperator.LastN && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastMonthLastNYear;
                YearSecondNList = this.getNYearsList(NvalueSecond, startOfYear);
            }
            else if (OprFirst == BusinessFilterOperator.LastN && DatePartFirst == DateParts.Month && OprSecond == BusinessFilterOperator.This && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastNMonthThisYear;
                MonthFirstNList = this.getNMonthsList(NvalueFirst, startOfYear);
            }
            else if (OprFirst == BusinessFilterOperator.LastN && DatePartFirst == DateParts.Month && OprSecond == BusinessFilterOperator.Last && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastNMonthLastYear;
                MonthFirstNList = this.getNMonthsList(NvalueFirst, startOfYear);
            }
            else if (OprFirst == BusinessFilterOperator.LastN && DatePartFirst == DateParts.Month && OprSecond == BusinessFilterOperator.LastN && DatePartSecond == DateParts.Year)
            {
                BizFilterType = BizFilterExpType.LastNMonthLastNYear;
                // This branch and the LastNYear ones are the only ones that use NvalueSecond, so
                // it matters only when the second operator is LastN.
                YearSecondNList = this.getNYearsList(NvalueSecond, startOfYear);
                MonthFirstNList = this.getNMonthsList(NvalueFirst, startOfYear);
            }

            else
            {
                // No recognised combination gives None, and no list is touched.
                BizFilterType = BizFilterExpType.None;
            }

            return BizFilterType;
        }

        /// <summary>
        /// Counts back from one less than DateTimeExtensions.GetYear's value for today's year and
        /// month. For example, if GetYear gives 2024 and nvalue is 3, the loop adds 2023, then 2022
        /// (2023 - 1), then 2021 (2023 - 2).
        /// </summary>
        public List<int> getNYearsList(long nvalue, int startOfYear)
        {
            int iLastYear = DateTimeExtensions.GetYear(DateTime.Now.Year, DateTime.Now.Month, startOfYear) - 1;
            int iLastNYear = iLastYear;
            List<int> iNyearList = new List<int>();
            // A zero or negative nvalue skips the loop and returns an empty list.
            for (int i = 1; i <= nvalue; i++)
            {
                iNyearList.Add(iLastNYear);
                iLastNYear = iLastYear - i;
            }
            return iNyearList;
        }

        /// <summary>
        /// Starts one before the month that GetVirtualMonth returns for today with startOfYear,
        /// then counts down by one for each item.
        /// </summary>
        public List<int> getNMonthsList(long nvalue, int startOfYear)
        {
            int iLastMonth = DateTimeExtensions.GetVirtualMonth(DateTime.Now.Month, startOfYear) - 1;
            // A virtual month of 1 would give 0, so the previous month becomes 12.
            if (iLastMonth == 0)
            { iLastMonth = 12; }

            int iLastNMonth = iLastMonth;
            List<int> iNMonthList = new List<int>();
            // For example, with a virtual month of 6 and nvalue 3, iLastMonth is 5 and the list is
            // 5, 4, 3.
            for (int i = 1; i <= nvalue; i++)
            {
                iNMonthList.Add(iLastNMonth);
                iLastNMonth = iLastMonth - i;
            }
            return iNMonthList;
        }

        #endregion Functions

        #region SaveToXML
        /// <summary>
        /// Writes only the two pairs and their counts. BizFilterType and the computed lists are not
        /// saved. The attribute names, including the capital V in "NValueFirst", must match those
        /// read by Load.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xoRetElem = xDoc.CreateElement("BusinessFilter");
            xoRetElem.SetAttribute("OprFirst", this.OprFirst.ToString());
            xoRetElem.SetAttribute("DatePartFirst", this.DatePartFirst.ToString());
            xoRetElem.SetAttribute("NValueFirst", this.NvalueFirst.ToString());

            xoRetElem.SetAttribute("OprSecond", this.OprSecond.ToString());
            xoRetElem.SetAttribute("DatePartSecond", this.DatePartSecond.ToString());
            xoRetElem.SetAttribute("NValueSecond", this.NvalueSecond.ToString());

            return xoRetElem;
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            // A missing attribute leaves the current value in place. Enum.Parse throws
            // ArgumentException for a name that is not a member of the enum.
            if (objXmlEleComponent.Attributes["OprFirst"] != null)
                this.OprFirst = (BusinessFilterOperator)Enum.Parse(typeof(BusinessFilterOperator), objXmlEleComponent.Attributes["OprFirst"].Value);

            if (objXmlEleComponent.Attributes["DatePartFirst"] != null)
                this.DatePartFirst = (DateParts)Enum.Parse(typeof(DateParts), objXmlEleComponent.Attributes["DatePartFirst"].Value);

            // Convert.ToInt64 throws FormatException for non-numeric text and OverflowException
            // for values outside the long range.
            if (objXmlEleComponent.Attributes["NValueFirst"] != null)
                this.NvalueFirst = Convert.ToInt64(objXmlEleComponent.Attributes["NValueFirst"].Value);

            if (objXmlEleComponent.Attributes["OprSecond"] != null)
                this.OprSecond = (BusinessFilterOperator)Enum.Parse(typeof(BusinessFilterOperator), objXmlEleComponent.Attributes["OprSecond"].Value);

            if (objXmlEleComponent.Attributes["DatePartSecond"] != null)
                this.DatePartSecond = (DateParts)Enum.Parse(typeof(DateParts), objXmlEleComponent.Attributes["DatePartSecond"].Value);

            if (objXmlEleComponent.Attributes["NValueSecond"] != null)
                this.NvalueSecond = Convert.ToInt64(objXmlEleComponent.Attributes["NValueSecond"].Value);
        }
        #endregion SaveToXML

        public object Clone()
        {
            // MemberwiseClone copies the enums, counts and BizFilterType, but the list and
            // dictionary references would still be shared. Each one is replaced below so that
            // changes to the clone do not reach the original.
            BusinessFilter businessFilterClone = (BusinessFilter)this.MemberwiseClone();
            businessFilterClone.YearFirstNList = new List<int>();
            businessFilterClone.YearFirstNList.AddRange(this.YearFirstNList);

            businessFilterClone.MonthFirstNList = new List<int>();
            businessFilterClone.MonthFirstNList.AddRange(this.MonthFirstNList);

            businessFilterClone.YearSecondNList = new List<int>();
            businessFilterClone.YearSecondNList.AddRange(this.YearSecondNList);

            businessFilterClone.MonthSecondNList = new List<int>();
            businessFilterClone.MonthSecondNList.AddRange(this.MonthSecondNList);

            businessFilterClone.QuarterNList = this.GetDictionaryClone(this.QuarterNList);
            return businessFilterClone;
        }

        /// <summary>
        /// Builds a new dictionary with a new list for each key, so the copy can be changed without
        /// touching the source.
        /// </summary>
        private Dictionary<int, List<string>> GetDictionaryClone(Dictionary<int, List<string>> dictionary)
        {
            Dictionary<int, List<string>> dclone = new Dictionary<int, List<string>>();
            List<string> lstClone = new List<string>();
            foreach (KeyValuePair<int, List<string>> kvp in dictionary)
            {
                lstClone = new List<string>();
                foreach (string s in kvp.Value)
                {
                    // Null entries are dropped, so a cloned list can be shorter than its source.
                    if(s!=null)
                    lstClone.Add((string)s.Clone());
                }
                dclone.Add(kvp.Key, lstClone);
            }
            return dclone;
        }

        /// <summary>
        /// Walks back lastN quarters from the last quarter given by GetLastQuarterInNum and groups
        /// the labels under their year key. For example, if the last quarter is 2, the year is Y
        /// and lastN is 5, the result is {Y: [Q2, Q1], Y-1: [Q4, Q3, Q2]}.
        /// </summary>
        public Dictionary<int, List<string>> getLastNQuarterCondition(int lastN, int startOfYear)
        {
            
            Dictionary<int, List<string>> dicLastNQCon = new Dictionary<int, List<string>>();
            List<string> lstquarter = new List<string>();
            int lastQuarterNum = DateTimeExtensions.GetLastQuarterInNum(DateTime.Now, startOfYear);
            string lastQuarter = "Q" + lastQuarterNum.ToString();
            int yearIteratorFor1Q = DateTimeExtensions.GetYear(DateTime.Now.Year, DateTime.Now.Month, startOfYear);
            // If the last quarter is Q4, the first key is one year less than GetYear's value.
            if(lastQuarterNum == 4)
            {
                yearIteratorFor1Q -= 1;
            }
            bool setdicQ = false;
            // A lastN of zero or less returns an empty dictionary.
            for (int i = 1; i <= lastN; i++)
            {
                if (!setdicQ)
                {
                    
                    lstquarter.Add(lastQuarter);
                    lastQuarterNum = lastQuarterNum - 1;
                    if (lastQuarterNum != 0)
                    {
                        lastQuarter = "Q" + lastQuarterNum.ToString();
                    }
                    else
                    {
                        // The count has moved below Q1, so the current year's list is complete and
                        // is flushed further down.
                        setdicQ = true;
                    }
                }
                // Wraps around so that the next label added is Q4 of the previous year.
                if (lastQuarterNum == 0)
                {
                    lastQuarterNum = 4;
                    lastQuarter = "Q" + lastQuarterNum.ToString();
                }
                // Each flush stores the list and then lowers the year, so each key is added once
                // and Dictionary.Add cannot collide.
                if (setdicQ) 
                {
                    
                    setdicQ = false;
                    dicLastNQCon.Add(yearIteratorFor1Q, lstquarter);
                    yearIteratorFor1Q = yearIteratorFor1Q - 1;
                    lstquarter = new List<string>();
                }
                else
                {
                    // The final step stores a partly filled year. If that step had just closed a
                    // year, the list was already added above and no empty entry is created.
                    if (i == lastN)
                    {
                        dicLastNQCon.Add(yearIteratorFor1Q, lstquarter);
                    }
                }
            }
            return dicLastNQCon;
        }

        /// <summary>
        /// This works like getLastNQuarterCondition but gives quarter numbers. Like that method,
        /// it moves the starting year back when the last quarter is 4.
        /// </summary>
        public Dictionary<int, List<int>> getLastNQuarterConditionInt(int lastN, int startOfYear)
        {

            Dictionary<int, List<int>> dicLastNQCon = new Dictionary<int, List<int>>();
            List<int> lstquarter = new List<int>();
            DateTime dt = DateTime.Now;
            int year = DateTimeExtensions.GetYear(dt.Year, dt.Month, startOfYear);
            int lastQuarterNum = DateTimeExtensions.GetLastQuarterInNum(DateTime.Now, startOfYear);
            int lastQuarter = lastQuarterNum;
            int yearIteratorFor1Q = year;
            if (lastQuarterNum == 4)
            {
                yearIteratorFor1Q -= 1;
            }
            bool setdicQ = false;
            for (int i = 1; i <= lastN; i++)
            {
                if (!setdicQ)
                {

                    // Follows the same steps as the string version. With last quarter 2 and lastN
                    // 5, the result is {Y: [2, 1], Y-1: [4, 3, 2]}.
                    lstquarter.Add(lastQuarter);
                    lastQuarterNum = lastQuarterNum - 1;
                    if (lastQuarterNum != 0)
                    {
                        lastQuarter = lastQuarterNum;
                    }
                    else
                    {
                        setdicQ = true;
                    }
                }
                if (lastQuarterNum == 0)
                {
                    lastQuarterNum = 4;
                    lastQuarter = lastQuarterNum;
                }
                if (setdicQ)
                {

                    setdicQ = false;
                    dicLastNQCon.Add(yearIteratorFor1Q, lstquarter);
                    yearIteratorFor1Q = yearIteratorFor1Q - 1;
                    lstquarter = new List<int>();
                }
                else
                {
                    if (i == lastN)
                    {
                        dicLastNQCon.Add(yearIteratorFor1Q, lstquarter);
                    }
                }
            }
            return dicLastNQCon;
        }
    }
}
