/*
 * Keeps match replays as GZip-compressed XML files in a replays folder under the app's persistent
 * data path, with each file name built from version, timestamp, match time, team ids and slot.
 * getReplayList scans that folder, builds a ReplaySimpleData from each file name and keeps those
 * whose slot matches; isFull and deleteSlot both work from that list. loadReplay reads a file,
 * decompresses it and turns the XML back into a CompleteReplayData using the serialization helpers
 * at the end.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using System.Xml;

class CookieForReplay {
	
	public static int REPLAY_VER = 1;
	public static string EXTENSION_STR = ".rp0";

	public static string folderPath{
		get{
			return Application.persistentDataPath+"/replays/";
		}
	}
	public static List<ReplaySimpleData> getReplayList(int slot){
		if(!Directory.Exists(folderPath)){
			Directory.CreateDirectory(folderPath);
		}
		DirectoryInfo info = new DirectoryInfo(folderPath);
		List<ReplaySimpleData> res = new List<ReplaySimpleData>();
		// Only files ending in the replay extension are considered, so other files in the folder
		// are ignored.
		FileInfo[] files = info.GetFiles("*"+EXTENSION_STR);
		foreach (FileInfo i in files) {
			ReplaySimpleData temp = new ReplaySimpleData(i.Name);
			if(temp.slot == slot){
				res.Add(new ReplaySimpleData(i.Name));
			}
		}
		return res;

	}
	public static bool isFull(int slot){
		return getReplayList(slot).Count >= CookieForLeague.currentLeagueData.maxReplays;
	}

	public static CompleteReplayData loadReplay(string name){
		string realPath = folderPath + name;
		if(!File.Exists(realPath)){
			// A missing file yields null rather than an exception, so callers must check the
			// result.
			return null;
		}
		byte[] bytes = File.ReadAllBytes(realPath);
		bytes = GZip.Decompress(bytes);
		return DeserializeObject (bytes, typeof(CompleteReplayData)) as CompleteReplayData;
	}
	public static void deleteReplay(string name){
		string realPath = folderPath + name;
		if(!File.Exists(realPath)){
			return;
		}
		File.Delete(realPath);
	}
	public static void deleteSlot(int slot){
		List<ReplaySimpleData> deleteList = new List<ReplaySimpleData>();
		List<ReplaySimpleData> allList = getReplayList(slot);
		allList.ForEach(p=>{
			if(p.slot == slot){
				deleteList.Add(p);
			}
		});
		deleteList.ForEach(p=>{
			deleteReplay(p.name);
		});

	}

	public static string getName(int ver,int time = 0, int team1 = 0, int team2 = 0,int slot = 0){

		// Seconds elapsed since a fixed reference time, cast to uint, make names created in
		// different seconds differ.
		uint seconds = (uint)(System.DateTime.Now - System.DateTime.Parse("2015-1-1")).TotalSeconds;
        // For example, getName(1, 90, 3, 7, 2) gives "R_1_<seconds>_90_3_7_2.rp0".
        string name = "R_" + ver + "_" + seconds + "_" + time + "_" + team1 + "_" + team2 + "_" + slot;
        name = name + EXTENSION_STR;
        return name;
	}





	public static byte[] SerializeObject(object pObject,Type ty)
	{   
		
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(ty);
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		// The writer wraps the same MemoryStream, so its contents are the serialized UTF-8 XML.
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		return memoryStream.ToArray();
	}
	public static object DeserializeObject(byte[] bytes,Type ty){
		XmlSerializer xs = new XmlSerializer(ty);
		MemoryStream memoryStream = new MemoryStream(bytes);
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		XmlTextReader xmlTextReader = new XmlTextReader(memoryStream);
		// With no resolver set, external resources referenced by the XML are not fetched.
		xmlTextReader.XmlResolver = null;
		return xs.Deserialize(xmlTextReader);
	}
}
