using UnityEngine;

/// <summary>
/// Quality settings.This class is used to setup QualitySetting for a particular Device
/// </summary>
public class QualitySettingsInGame : MonoBehaviour {
	

	/// <summary>
	/// At most 512 MB of video memory gives Low, 513 to 1024 gives Medium, and anything above gives
	/// HighEnd.
	/// </summary>
	void Start () {
		/// <summary>
		/// Sets the device quality. As per the Different Devices of different graphics memory size
		/// the LOW,MEDIUM,and HIGH state is been set. We have kept LOW for limiting size 512,
		/// MEDIUM FOR LIMIT 512 TO 1024 AND HIGH FOR REST OF DEVICE HAVING GRAPHICS MEMORY ABOVE 1024
		/// </summary>
		if(SystemInfo.graphicsMemorySize <= 512){
			StaticVariables.mDeviceQuality = eDEVICEQUALITY.Low;
		}else if(SystemInfo.graphicsMemorySize <= 1024){
			StaticVariables.mDeviceQuality = eDEVICEQUALITY.Medium;
		}else{
			StaticVariables.mDeviceQuality = eDEVICEQUALITY.HighEnd;
		}
		SetQualitySettings();	
	}


	/// <summary>
	/// Levels 0, 3 and 5 are indexes into the project's quality list, so reordering that list
	/// changes what each tier gets.
	/// </summary>
	void SetQualitySettings(){
		switch(StaticVariables.mDeviceQuality){
			case eDEVICEQUALITY.Low: 
			QualitySettings.SetQualityLevel(0);
			break;
			case eDEVICEQUALITY.Medium:
			QualitySettings.SetQualityLevel(3);
			break;
			case eDEVICEQUALITY.HighEnd:
			QualitySettings.SetQualityLevel(5);
			break;
		};
	}
}
