/*
 * Serializable replay file wrapper: the file name plus recorded data.
 */
using System;
[Serializable]
public class CompleteReplayData{
	public string name;
	public ReplayData data ;
	public CompleteReplayData(){

	}

	public ReplaySimpleData simpleData{get{return new ReplaySimpleData(name);}}
}
