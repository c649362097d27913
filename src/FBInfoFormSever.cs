/*
 * Plain data holder with an ID, a completion flag, an end time and four integer lists, and no
 * logic.
 */
using System.Collections.Generic;

public class FBInfoFormSever
{
	
	public int nID;
	
	public bool bComplete;
	
	public int EndTime;
	
	public List<int> m_liID = new List<int>();  
	
	public List<int> m_liTHLeftTimes = new List<int>();
	
	public List<int> m_liTSLeftTimes = new List<int>();
	
	public List<int> GKList = new List<int>();
	
}
