/*
 * Grid of pro buttons. CreateMatrix takes byte column and row counts, buttons map to and from int
 * ids, and BestFit takes a maximum size.
 */
using UnityEngine;

public interface syvelinIGui3dButtonMatrixProController : syvelinIGui3dBaseController
{
	int count
	{
		get;
	}

	byte xCount
	{
		get;
	}

	byte yCount
	{
		get;
	}

	byte maxCount
	{
		get;
	}

	syvelinIGui3dButtonProController GetButton(int id);

	int GetButtonID(syvelinIGui3dButtonProController btn);

	void CreateMatrix(byte xCount, byte yCount);

	void BestFit(Vector3 maxSize);

	void Update();
};
