/*
 * Records timestamps for named operations. Start opens a record under a unique name, Step adds a
 * time, and End moves the record to TOTAL. Print logs each step's time since start for finished
 * records whose name starts with a given prefix.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LuaFramework;

public class PerformanceTool
{
	public static int Count = 0;
	public static List<PerformanceData> TOTAL = new List<PerformanceData>();
	public static Dictionary<string, PerformanceData> Operation = new Dictionary<string, PerformanceData>();

	public class PerformanceData
	{
		public string mName;
		public DateTime mStartTime;
		public List<DateTime> mDateTimes;
	}

	public static string Start(string name)
	{
		// The counter suffix makes each key unique, so Load gives Load1 then Load2. Step and End
		// need that returned name, and an unknown name throws KeyNotFoundException.
		name += ++Count;

		PerformanceData data = new PerformanceData()
		{
			mName = name,
			mDateTimes = new List<DateTime>(),
			mStartTime = System.DateTime.Now,
		};
		Operation.Add(name, data);
		return name;
	}

	public static void Step(string name)
	{
		PerformanceData data = Operation[name];
		data.mDateTimes.Add(System.DateTime.Now);
	}

	public static void End(string name)
	{
		PerformanceData data = Operation[name];
		TOTAL.Add(data);
		Operation.Remove(name);
	}

	public static void Print(string name)
    {
        string strData = "*****************************输出" + name + "**************************************\n";
		for (int n = 0; n < TOTAL.Count; n++) 
		{
			strData += name + "调用====================================================\n";
			PerformanceData data = TOTAL[n];
			if (!data.mName.StartsWith(name))
			{
				continue;
			}
			for (int m = 0; m < data.mDateTimes.Count; m++) 
			{
				// Each time is measured from the start, not from the previous step: steps at 5 and
				// 12 ms print 5 and 12.
				strData += "耗时" + m + "(毫秒):" + (data.mDateTimes[m] - data.mStartTime).TotalMilliseconds + "\n";
			}
		}
        Debug.LogError(strData);
    }

}
