/*
 * Each frame shows the profiler's allocated memory over its reserved memory in whole megabytes,
 * with the allocated share as a percentage.
 */
using UnityEngine;

public class MemoryDisplay : MonoBehaviour
{
	/// <summary>
	/// 表示するテキスト
	/// </summary>
	[SerializeField] private UILabel memoryText_;

	// Use this for initialization
	void Start ()
	{
		this.memoryText_.depth = 100;	
	}

	// Update is called once per frame
	void Update ()
	{
		uint total_used_memory = Profiler.GetTotalAllocatedMemory();
		uint total_reserved_memory = Profiler.GetTotalReservedMemory();
		// Integer division truncates to whole MB, but the percentage uses the exact byte counts;
		// 256 MB used of 512 MB shows 256/512 mb(50.0%).
		string memory_string = string.Format("{0:#,0}/{1:#,0} mb({2:f1}%)", 
		                                     total_used_memory / 1024 / 1024, 
		                                     total_reserved_memory / 1024 / 1024,
		                                     100.0f * ((float)total_used_memory / total_reserved_memory));
		this.memoryText_.text = memory_string;
	}
}
