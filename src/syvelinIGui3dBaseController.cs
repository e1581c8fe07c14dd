using UnityEngine;

//
//  Rappresentazione base di un widget 3d
//
public interface syvelinIGui3dBaseController
{
	syvelinIGui3dItem			item
	{
		get;
	}

	syvelinIGui3dMeshText		text
	{
		get; 
	}
	
	float					zHeight 
	{
		get; 
	}
	
	void					Update();
};
