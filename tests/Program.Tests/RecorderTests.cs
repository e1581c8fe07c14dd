/*
 * Tests that the recorder keeps only additions made between Start and Stop, and merges a repeated
 * parameter id into a single record.
 */
using Xunit;

public class RecorderTests
{
	[Fact]
	public void RecordingMergesRepeatedParameterAndStops()
	{
		syvelinRecorder _recorder = new syvelinRecorder();
		_recorder.Add(5, "ignored");
		_recorder.Start(7);
		_recorder.Add(1, "a");
		_recorder.Add(1, "b");
		_recorder.Add(2, "c");
		_recorder.Stop();
		_recorder.Add(3, "d");
		string _json = _recorder.ToLogicString();
		// The records begin with pid 1, so the earlier Add of pid 5 produced no record.
		Assert.StartsWith("{\"records\":[{\"pid\":\"1\",\"value\":\"b\"", _json);
		Assert.Contains("{\"pid\":\"2\",\"value\":\"c\"", _json);
		// Because "a" is absent, the second Add for pid 1 replaced the first value.
		Assert.DoesNotContain("\"value\":\"a\"", _json);
		Assert.DoesNotContain("\"3\"", _json);
	}
}
