/*
 * Turns up to three input sources (a GInput axis, a Unity Input axis, or a key read as 1 or 0)
 * into one axis value. InputConfig reads a semicolon config string through GInputHelper into
 * per-source fields, then rebuilds a config string from those fields and merges it with the
 * remaining keys. GetAxis reads those fields on every call, shapes each source, combines them,
 * then applies the output clamp, a dead zone and a low-pass filter. The fields are shared state:
 * InputConfig writes them and GetAxis reads them, and filterValue, plus lastAxisValue when
 * outputAbsolute is set, carries over between GetAxis calls.
 */
using System;
using UnityEngine;

namespace com.cytanor.InputManager {
	public class GInputInterfaceAxis:GInputInterfaceBase, GInputInterface {
		/// <summary>
		/// Source kind: 0 reads GInput.GetAxis, 1 reads Unity Input.GetAxis, 2 reads Input.GetKey
		/// as 1 or 0; source2Type and source3Type use the same coding.
		/// </summary>
		private int sourceType;
		/// <summary>
		/// Sign mask handed to clampValue for the first source; clamp2Type and clamp3Type do the
		/// same for the other two.
		/// </summary>
		private int clampType;
		/// <summary>
		/// When true, this source's value replaces lastAxisValue_absolute instead of being added to
		/// lastAxisValue; it is taken from the referenced GInput input's own "absolute" key.
		/// </summary>
		private bool sourceAbsolute;
		/// <summary>
		/// Dead zone width passed to GInputHelper.sourceWithDeadZone for the first source.
		/// </summary>
		private float sourceDead;
		/// <summary>
		/// Null means there is no second source; every read of it in GetAxis and InputConfig checks
		/// for null first.
		/// </summary>
		private string source2;
		private int source2Type;
		private int clamp2Type;
		private bool source2Absolute;
		private float source2Dead;
		private string source3;
		private int source3Type;
		private int clamp3Type;
		private bool source3Absolute;
		private float source3Dead;

		/// <summary>
		/// Filter state that GetAxis keeps from one call to the next.
		/// </summary>
		private float filterValue;
		/// <summary>
		/// The last config accepted; configExtract filters it against the keys this class handles,
		/// and the result is merged into the string that InputConfig returns.
		/// </summary>
		private string configString=string.Empty;
		
		
		/// <summary>
		/// When true, GetAxis does not zero lastAxisValue, so relative sources keep adding up
		/// across calls.
		/// </summary>
		private bool outputAbsolute;
		/// <summary>
		/// Set only when the config has a "min" or "max" key.
		/// </summary>
		private bool outputClamp;
		private float outputDead;
		/// <summary>
		/// The ±1e8 values mean no bound; InputConfig writes min or max back only when they lie
		/// inside these values.
		/// </summary>
		private float outputClampMin=-1e8f;
		private float outputClampMax=1e8f;
		
		/// <summary>
		/// Combined value for the current GetAxis call before filtering; it is also what GetAxis
		/// returns if an exception is caught.
		/// </summary>
		private float lastAxisValue_absolute;
		/// <summary>
		/// Running sum of the relative sources; SetAxis writes it directly.
		/// </summary>
		private float lastAxisValue;
		
		/// <summary>
		/// Source name used when the config names no source.
		/// </summary>
		private string source="Horizontal";
		/// <summary>
		/// Multiplier for each source; -1 means inverted, and the rebuilt config writes values
		/// within 0.01 of -1 as a "-" prefix.
		/// </summary>
		private float sourceSensivity=1.0f;
		private float source2Sensivity=1.0f;
		private float source3Sensivity=1.0f;
		/// <summary>
		/// Weight of the new sample in the filter; 1 disables filtering, and the value is written
		/// back only when it is below 1.
		/// </summary>
		private float filterCoef=1.0f;
		/// <summary>
		/// Comma-joined "flags" values collected from the GInput inputs that the sources reference;
		/// reset on each new config.
		/// </summary>
		private string flags=string.Empty;

		
		public GInputInterfaceAxis () {
		}
		
		// clampType is: 0 for no clamp, -1 for negative only, +1 for positive only
		private float clampValue(float value, int clampType) {
			// Example: with clampType 1, -0.4 becomes 0 and 0.7 stays 0.7; with clampType -1 it is
			// the other way round; with 0 the value passes through.
			if (clampType>0){
				if (value<0){
					value=0;
				}
			}else if (clampType<0){
				if (value>0){
					value=0;
				}
			}
			return value;
		}
		
		private float parseFloat(string inputText, float defaultValue) {
			return GInputHelper.parseFloat(inputText, defaultValue);
		}
		
		// this method defines if the interface can use (implements) a configString for a specific inputName. We want anytime.
	    public bool implementsInputConfig(string inputName) {
			return true;
		}
		
		/// <summary>
		/// A null newConfigString only rebuilds the string from the current fields. Otherwise the
		/// generic source keys are read first, then the source1 keys layer on top of them, then
		/// source2 and source3, and then the prefixes inside the source values are parsed. The
		/// prefixes override the useunity and usekey flags.
		/// </summary>
		public string InputConfig(string inputName, string newConfigString) {
			bool autoBinary=true;
			bool autoSource=true;
			string configBase="source";
		
			if (newConfigString!=null){
				flags=string.Empty;
				
				// Either key turns the clamp on; a bound that is missing falls back to its
				// no-limit value.
				if (GInputHelper.configHasValue(newConfigString, "min") || GInputHelper.configHasValue(newConfigString, "max")){
					outputClamp=true;
					outputClampMin=GInputHelper.configGetValueFloat(newConfigString, "min", -1e8f);
					outputClampMax=GInputHelper.configGetValueFloat(newConfigString, "max", 1e8f);
				}else{
					outputClamp=false;
				}
				
				// Keeps the previous setting when the key is absent, unlike filter, which resets
				// to 1.
				outputAbsolute=GInputHelper.configGetValueBool(newConfigString, "absolute", outputAbsolute);
				
				filterCoef=GInputHelper.configGetValueFloat(newConfigString, "filter", 1f);
				
				// parsing source configs
				source=GInputHelper.configGetValueString(newConfigString, "source", source);
				// The default argument is the current type, so a missing key keeps it. An explicit
				// false clears the type to 0 unless it is 2. Example: sourceType 2 with neither
				// key present stays 2 through both lines.
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"useunity", sourceType==1)) {sourceType=1;}else{sourceType=(sourceType==2 ? sourceType : 0);}
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"usekey", sourceType==2)) {sourceType=2;}else{sourceType=(sourceType==1 ? sourceType : 0);}
				// Resets to 1 unless given; an inverted=true key below then forces -1.
				sourceSensivity=GInputHelper.configGetValueFloat(newConfigString, configBase+"sensivity", 1f);
				clampType=GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, configBase+"clamp", GInputHelper.signToString(clampType)), clampType);
				// The bare "clamp" key is read after "sourceclamp", so it wins; ToSign falls back
				// to the current sign when it cannot read the text.
				clampType=GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, "clamp", GInputHelper.signToString(clampType)), clampType);
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"inverted", false)) {sourceSensivity=-1;}
				
				// parsing source1 configs
				
				source=GInputHelper.configGetValueString(newConfigString, "source1", source);
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"1useunity", sourceType==1)) {sourceType=1;}else{sourceType=(sourceType==2 ? sourceType : 0);}
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"1usekey", sourceType==2)) {sourceType=2;}else{sourceType=(sourceType==1 ? sourceType : 0);}
				sourceSensivity=GInputHelper.configGetValueFloat(newConfigString, configBase+"1sensivity", sourceSensivity);
				// Later keys win: source1dead (default 0), then dead1, then sourcedead, then dead.
				// With none present, sourceDead becomes 0.
				sourceDead=GInputHelper.configGetValueFloat(newConfigString, configBase+"1dead", 0);
				sourceDead=GInputHelper.configGetValueFloat(newConfigString, "dead1", sourceDead);
				sourceDead=GInputHelper.configGetValueFloat(newConfigString, configBase+"dead", sourceDead);
				sourceDead=GInputHelper.configGetValueFloat(newConfigString, "dead", sourceDead);
				clampType=GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, configBase+"1clamp", GInputHelper.signToString(clampType)), clampType);
				clampType=GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, "clamp1", GInputHelper.signToString(clampType)), clampType);
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"1inverted", false)) {sourceSensivity=-1;}

				
				// parsing source2 configs
				
				source2=GInputHelper.configGetValueString(newConfigString, "source2", null);
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"2useunity", source2Type==1)) {source2Type=1;}else{source2Type=(source2Type==2 ? source2Type : 0);}
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"2usekey", source2Type==2)) {source2Type=2;}else{source2Type=(source2Type==1 ? source2Type : 0);}
				source2Sensivity=GInputHelper.configGetValueFloat(newConfigString, configBase+"2sensivity", 1f);
				source2Dead=GInputHelper.configGetValueFloat(newConfigString, configBase+"2dead", 0);
				source2Dead=GInputHelper.configGetValueFloat(newConfigString, "dead2", source2Dead);
				clamp2Type=GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, configBase+"2clamp", GInputHelper.signToString(clamp2Type)), clamp2Type);
				clamp2Type=GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, "clamp2", GInputHelper.signToString(clamp2Type)), clamp2Type);
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"2inverted", false)) {source2Sensivity=-1;}
				
				// parsing source3 configs
				
				source3=GInputHelper.configGetValueString(newConfigString, "source3", null);
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"3useunity", source3Type==1)) {source3Type=1;}else{source3Type=(source3Type==2 ? source3Type : 0);}
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"3usekey", source3Type==2)) {source3Type=2;}else{source3Type=(source3Type==1 ? source3Type : 0);}
				source3Sensivity=GInputHelper.configGetValueFloat(newConfigString, configBase+"3sensivity", 1f);
				source3Dead=GInputHelper.configGetValueFloat(newConfigString, configBase+"3dead", 0);
				source3Dead=GInputHelper.configGetValueFloat(newConfigString, "dead3", source3Dead);
				clamp3Type=GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, configBase+"3clamp", GInputHelper.signToString(clamp3Type)), clamp3Type);
				clamp3Type=GInputHelper.ToSign(GInputHelper.configGetValueString(newConfigString, "clamp3", GInputHelper.signToString(clamp3Type)), clamp3Type);
				if (GInputHelper.configGetValueBool(newConfigString, configBase+"3inverted", false)) {source3Sensivity=-1;}

				// elaborate source
				if (source.IndexOf("ginput:")==0){
					source=source.Substring("ginput:".Length);
					sourceType=0; // ginput
				}else if (source.IndexOf("unity:")==0){
					source=source.Substring("unity:".Length);
					sourceType=1; // unity source
				}else if (source.IndexOf("key:")==0){
					source=source.Substring("key:".Length);
					sourceType=2; // keycode source
				}
				// "0.5*Mouse X" gives sensitivity 0.5 and name "Mouse X"; a factor that cannot be
				// read keeps the earlier sensitivity through parseFloat's default. A leading "-"
				// means -1.
				if (source.IndexOf("*")>=0){
					sourceSensivity=parseFloat(source.Substring(0, source.IndexOf("*")), sourceSensivity);
					source=source.Substring(source.IndexOf("*")+1);
				}else if (source.IndexOf("-")==0){
					source=source.Substring("-".Length);
					sourceSensivity=-1.0f;
				}
				// Only GInput sources look up the referenced input's config, inheriting its
				// "absolute" setting and appending its flags; other types keep their earlier
				// sourceAbsolute.
				if (sourceType==0){ //ginput
					string newSource=GInputManager.configInterface(source);
					if (newSource!=null){
						sourceAbsolute=GInputHelper.configGetValueBool(newSource, "absolute", false);
						
						newSource=GInputHelper.configGetValueString(newSource, "flags", string.Empty);
						if (newSource!=null && newSource.Length>0){
							// Joins the collected flags with commas so that values from several
							// sources build up.
							if (flags.Length>0){
								flags=flags+","+newSource;
							}else{
								flags+=newSource;
							}
						}
					}
				}
				
				// elaborate source2
				if (source2!=null){
					if (source2.IndexOf("ginput:")==0){
						source2=source2.Substring("ginput:".Length);
						source2Type=0; // ginput
					}else if (source2.IndexOf("unity:")==0){
						source2=source2.Substring("unity:".Length);
						source2Type=1; // unity source
					}else if (source2.IndexOf("key:")==0){
						source2=source2.Substring("key:".Length);
						source2Type=2; // keycode source
					}
					if (source2.IndexOf("*")>=0){
						source2Sensivity=parseFloat(source2.Substring(0, source2.IndexOf("*")), source2Sensivity);
						source2=source2.Substring(source2.IndexOf("*")+1);
					}else if (source2.IndexOf("-")==0){
						source2=source2.Substring("-".Length);
						source2Sensivity=-1.0f;
					}
					if (source2Type==0){ //ginput
						string newSource=GInputManager.configInterface(source2);
						if (newSource!=null){
							source2Absolute=GInputHelper.configGetValueBool(newSource, "absolute", false);

							newSource=GInputHelper.configGetValueString(newSource, "flags", string.Empty);
							if (newSource!=null && newSource.Length>0){
								if (flags.Length>0){
									flags=flags+","+newSource;
								}else{
									flags+=newSource;
								}
							}
						}
					}
				}
				
				// elaborate source3
				if (source3!=null){
					if (source3.IndexOf("ginput:")==0){
						source3=source3.Substring("ginput:".Length);
						source3Type=0; // ginput
					}else if (source3.IndexOf("unity:")==0){
						source3=source3.Substring("unity:".Length);
						source3Type=1; // unity source
					}else if (source3.IndexOf("key:")==0){
						source3=source3.Substring("key:".Length);
						source3Type=2; // keycode source
					}
					if (source3.IndexOf("*")>=0){
						source3Sensivity=parseFloat(source3.Substring(0, source3.IndexOf("*")), source3Sensivity);
						source3=source3.Substring(source3.IndexOf("*")+1);
					}else if (source3.IndexOf("-")==0){
						source3=source3.Substring("-".Length);
						source3Sensivity=-1.0f;
					}
					if (source3Type==0){ //ginput
						string newSource=GInputManager.configInterface(source3);
						if (newSource!=null){
							source3Absolute=GInputHelper.configGetValueBool(newSource, "absolute", false);

							newSource=GInputHelper.configGetValueString(newSource, "flags", string.Empty);
							if (newSource!=null && newSource.Length>0){
								if (flags.Length>0){
									flags=flags+","+newSource;
								}else{
									flags+=newSource;
								}
							}
						}
					}
				}
				// Stored so that configExtract below works on the newest raw string.
				configString=newConfigString;
			}
			
			// The list names every key parsed above, built with the configBase prefix.
			configString=GInputHelper.configExtract(configString, "min;max;flags;source;source1;source2;source3;"+configBase+"useunity;"+configBase+"usekey;"+configBase+"inverted;"+configBase+"sensivity;"+configBase+"dead;"+configBase+"clamp;dead;clamp;"+configBase+"1useunity;"+configBase+"1usekey;"+configBase+"1inverted;"+configBase+"1sensivity;"+configBase+"1dead;"+configBase+"1clamp;dead1;clamp1;"+configBase+"2useunity;"+configBase+"2usekey;"+configBase+"2inverted;"+configBase+"2sensivity;"+configBase+"2dead;"+configBase+"2clamp;dead2;clamp2;"+configBase+"3useunity;"+configBase+"3usekey;"+configBase+"3inverted;"+configBase+"3sensivity;"+configBase+"3dead;"+configBase+"3clamp;dead3;clamp3;");
			

			string ret;
			
			if (!autoBinary && source2==null && source3==null){
				// this is the first in line, that doesn't need to merge clamp and filter
				if (autoSource){
					string sSensivity=string.Empty;
					if (Mathf.Abs(sourceSensivity-1)<0.01f){
						sSensivity=string.Empty;
					}else if (Mathf.Abs(sourceSensivity-(-1))<0.01f) {
						sSensivity="-";
					}else {
						sSensivity=string.Empty+sourceSensivity.ToString()+"*";
					}
					ret="type=axis"+
						";source="+((sourceType==0) ? string.Empty : ((sourceType==1) ? "unity:" : ((sourceType==2) ? "key:" : string.Empty)))+sSensivity+source
						+string.Empty;
				}else{
					string isSensivity=string.Empty;
					if (Mathf.Abs(sourceSensivity-1)<0.01f){
						isSensivity=string.Empty;
					}else if (Mathf.Abs(sourceSensivity-(-1))<0.01f) {
						isSensivity=";inverted=true";
					}else {
						isSensivity=";sensivity="+sourceSensivity.ToString();
					}
					ret="type=axis"+
						";source="+source+
						isSensivity+
						((sourceType==0) ? string.Empty : ((sourceType==1) ? ";useunity=true" : ((sourceType==2) ? ";usekey=true" : string.Empty)))
						+string.Empty;
				}
				if (clampType>0){
					ret+=";clamp=+";
				}else if (clampType<0){
					ret+=";clamp=-";
				}
				if (sourceDead!=0){
					ret+=";dead="+sourceDead.ToString()+string.Empty;
				}
			}else{
				// Writes the numbered form, folding the type prefix and the sensitivity into each
				// value. Example: type 1, sensitivity 0.5, name "Mouse X" gives
				// "source1=unity:0.5*Mouse X". Sensitivity within 0.01 of 1 is left out, and
				// within 0.01 of -1 it becomes "-".
				if (autoSource){
					string sSensivity=string.Empty;
					if (Mathf.Abs(sourceSensivity-1)<0.01f){
						sSensivity=string.Empty;
					}else if (Mathf.Abs(sourceSensivity-(-1))<0.01f) {
						sSensivity="-";
					}else {
						sSensivity=string.Empty+sourceSensivity.ToString()+"*";
					}
					ret="type=axis"+
						";source1="+((sourceType==0) ? string.Empty : ((sourceType==1) ? "unity:" : ((sourceType==2) ? "key:" : string.Empty)))+sSensivity+source;
					if (clampType>0){
						ret+=";clamp1=+";
					}else if (clampType<0){
						ret+=";clamp1=-";
					}
					if (sourceDead!=0){
						ret+=";dead1="+sourceDead.ToString()+string.Empty;
					}
					// sSensivity is reused for source2 and is computed even when source2 is null,
					// but it is appended only when the source exists.
					if (Mathf.Abs(source2Sensivity-1)<0.01f){
						sSensivity=string.Empty;
					}else if (Mathf.Abs(source2Sensivity-(-1))<0.01f) {
						sSensivity="-";
					}else {
						sSensivity=string.Empty+source2Sensivity.ToString()+"*";
					}
					if (source2!=null){
						ret+=";source2="+((source2Type==0) ? string.Empty : ((source2Type==1) ? "unity:" : ((source2Type==2) ? "key:" : string.Empty)))+sSensivity+source2;
					}
					if (source2!=null){
						if (clamp2Type>0){
							ret+=";clamp2=+";
						}else if (clamp2Type<0){
							ret+=";clamp2=-";
						}
					}
					if (source2!=null && source2Dead!=0){
						ret+=";dead2="+source2Dead.ToString()+string.Empty;
					}
					// Same formatting for the third source.
					if (Mathf.Abs(source3Sensivity-1)<0.01f){
						sSensivity=string.Empty;
					}else if (Mathf.Abs(source3Sensivity-(-1))<0.01f) {
						sSensivity="-";
					}else {
						sSensivity=string.Empty+source3Sensivity.ToString()+"*";
					}
					if (source3!=null){
						ret+=";source3="+((source3Type==0) ? string.Empty : ((source3Type==1) ? "unity:" : ((source3Type==2) ? "key:" : string.Empty)))+sSensivity+source3;
					}
					if (source3!=null){
						if (clamp3Type>0){
							ret+=";clamp3=+";
						}else if (clamp3Type<0){
							ret+=";clamp3=-";
						}
					}
					if (source3!=null && source3Dead!=0){
						ret+=";dead3="+source3Dead.ToString()+string.Empty;
					}
				}else{
					// Other form: each setting is written as its own sourceN key (inverted,
					// sensivity, dead, useunity, usekey, clamp) instead of being folded into the
					// source value.
					string sSensivity=string.Empty;
					if (Mathf.Abs(sourceSensivity-1)<0.01f){
						sSensivity=string.Empty;
					}else if (Mathf.Abs(sourceSensivity-(-1))<0.01f) {
						sSensivity=";"+configBase+"1inverted=true";
					}else {
						sSensivity=";"+configBase+"1sensivity="+sourceSensivity.ToString();
					}
					if (sourceDead!=0){
						sSensivity=";"+configBase+"1dead="+sourceDead.ToString();
					}
					ret="type=axis"+
						";source1="+source+
						sSensivity+
						((sourceType==0) ? string.Empty : ((sourceType==1) ? (";"+configBase+"1useunity=true") : ((sourceType==2) ? (";"+configBase+"1usekey=true") : string.Empty)));
					if (clampType>0){
						ret+=";"+configBase+"1clamp=+";
					}else if (clampType<0){
						ret+=";"+configBase+"1clamp=-";
					}
					if (Mathf.Abs(source2Sensivity-1)<0.01f){
						sSensivity=string.Empty;
					}else if (Mathf.Abs(source2Sensivity-(-1))<0.01f) {
						sSensivity=";"+configBase+"2inverted=true";
					}else {
						sSensivity=";"+configBase+"2sensivity="+source2Sensivity.ToString();
					}
					if (source2!=null && source2Dead!=0){
						sSensivity=";"+configBase+"2dead="+source2Dead.ToString();
					}
					if (source2!=null){
						ret+=";source2="+source2+
							sSensivity+
							((source2Type==0) ? string.Empty : ((source2Type==1) ? (";"+configBase+"2useunity=true") : ((source2Type==2) ? (";"+configBase+"2usekey=true") : string.Empty)));
					}
					if (source2!=null){
						if (clamp2Type>0){
							ret+=";"+configBase+"2clamp=+";
						}else if (clamp2Type<0){
							ret+=";"+configBase+"2clamp=-";
						}
					}
					if (Mathf.Abs(source3Sensivity-1)<0.01f){
						sSensivity=string.Empty;
					}else if (Mathf.Abs(source3Sensivity-(-1))<0.01f) {
						sSensivity=";"+configBase+"3inverted=true";
					}else {
						sSensivity=";"+configBase+"3sensivity="+source3Sensivity.ToString();
					}
					if (source3!=null && source3Dead!=0){
						sSensivity=";"+configBase+"3dead="+source3Dead.ToString();
					}
					if (source3!=null){
						ret+=";source3="+source3+
							sSensivity+
							((source3Type==0) ? string.Empty : ((source3Type==1) ? (";"+configBase+"3useunity=true") : ((source3Type==2) ? (";"+configBase+"3usekey=true") : string.Empty)));
					}
					if (source3!=null){
						if (clamp3Type>0){
							ret+=";"+configBase+"3clamp=+";
						}else if (clamp3Type<0){
							ret+=";"+configBase+"3clamp=-";
						}
					}
				}
			}

			// The absolute flags are always written, whichever branch ran above.
			ret+=";absolute1="+sourceAbsolute.ToString();
			ret+=";absolute2="+source2Absolute.ToString();
			ret+=";absolute3="+source3Absolute.ToString();
			
			// Only bounds inside the no-limit values are written, so a clamp that has just one
			// bound writes just that one.
			if (outputClamp && outputClampMin>-1e8f){
				ret+=";min="+outputClampMin.ToString();
			}
			if (outputClamp && outputClampMax<1e8f){
				ret+=";max="+outputClampMax.ToString();
			}
			if (filterCoef<1.0f){
				ret+=";filter="+filterCoef.ToString();
			}
			if (flags.Length>0){
				ret+=";flags="+flags;
			}
			// Combines the rebuilt string with the keys kept by configExtract.
			return GInputHelper.configMerge(ret, configString);
		}
		
		
		
	    /// <summary>
	    /// Always reports that GetAxis is available.
	    /// </summary>
	    public bool implementsGetAxis(string inputName) {
			return true;
		}
		
		/// <summary>
		/// The stored value lasts into the next GetAxis only when outputAbsolute is set; otherwise
		/// GetAxis zeroes it first.
		/// </summary>
		public bool SetAxis(string inputName, float newValue) {
			lastAxisValue=newValue;
			return true;
		}
		
		
		/// <summary>
		/// For each source it reads the raw value, applies clampValue, applies a dead zone within
		/// -1..1, then multiplies by the sensitivity. Absolute sources overwrite
		/// lastAxisValue_absolute and relative ones add into lastAxisValue. The sum is then
		/// clamped, put through the outputDead dead zone and filtered.
		/// </summary>
		public float GetAxis(string inputName) {
			try{
				float ret;
			
				lastAxisValue_absolute=0;
				// With outputAbsolute, a relative source giving 0.1 per call makes lastAxisValue
				// 0.1, 0.2, 0.3...; the output clamp below limits only lastAxisValue_absolute, not
				// this sum.
				if (!outputAbsolute){lastAxisValue=0;}
			
				// sources absolute
				if (source3Absolute && source3!=null) {
					switch (source3Type) {
					case 0: // ginput source
						lastAxisValue_absolute=source3Sensivity*GInputHelper.sourceWithDeadZone(clampValue(GInput.GetAxis(source3), clamp3Type), -1f, 1f, source3Dead);
						break;
					case 1:   // input source
						lastAxisValue_absolute=source3Sensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetAxis(source3), clamp3Type), -1f, 1f, source3Dead);
						break;
					case 2:   // keycode source
						// A held key counts as 1 and a released key as 0 before the sign clamp and
						// the dead zone.
						lastAxisValue_absolute=source3Sensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetKey(source3)?1.0f:0.0f, clamp3Type), -1f, 1f, source3Dead);
						break;
					}
				}
				
				if (source2Absolute && source2!=null) {
					switch (source2Type) {
					case 0: // ginput source
						lastAxisValue_absolute=source2Sensivity*GInputHelper.sourceWithDeadZone(clampValue(GInput.GetAxis(source2), clamp2Type), -1f, 1f, source2Dead);
						break;
					case 1:   // input source
						lastAxisValue_absolute=source2Sensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetAxis(source2), clamp2Type), -1f, 1f, source2Dead);
						break;
					case 2:   // keycode source
						lastAxisValue_absolute=source2Sensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetKey(source2)?1.0f:0.0f, clamp2Type), -1f, 1f, source2Dead);
						break;
					}
				}
				
				// Source 1 is always read, with no null check, unlike sources 2 and 3.
				if (sourceAbsolute){
					switch (sourceType) {
					case 0: // ginput source
						lastAxisValue_absolute=sourceSensivity*GInputHelper.sourceWithDeadZone(clampValue(GInput.GetAxis(source), clampType), -1f, 1f, sourceDead);
						break;
					case 1:   // input source
						lastAxisValue_absolute=sourceSensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetAxis(source), clampType), -1f, 1f, sourceDead);
						break;
					case 2:   // keycode source
						lastAxisValue_absolute=sourceSensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetKey(source)?1.0f:0.0f, clampType), -1f, 1f, sourceDead);
						break;
					}
				}
				
				// sources relative
				if (!sourceAbsolute) {
					switch (sourceType) {
					case 0: // ginput source
						lastAxisValue+=sourceSensivity*GInputHelper.sourceWithDeadZone(clampValue(GInput.GetAxis(source), clampType), -1f, 1f, sourceDead);
						break;
					case 1:   // input source
						lastAxisValue+=sourceSensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetAxis(source), clampType), -1f, 1f, sourceDead);
						break;
					case 2:   // keycode source
						lastAxisValue+=sourceSensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetKey(source)?1.0f:0.0f, clampType), -1f, 1f, sourceDead);
						break;
					}
				}
				if (!source2Absolute && source2!=null) {
					switch (source2Type) {
					case 0: // ginput source
						lastAxisValue+=source2Sensivity*GInputHelper.sourceWithDeadZone(clampValue(GInput.GetAxis(source2), clamp2Type), -1f, 1f, source2Dead);
						break;
					case 1:   // input source
						lastAxisValue+=source2Sensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetAxis(source2), clamp2Type), -1f, 1f, source2Dead);
						break;
					case 2:   // keycode source
						lastAxisValue+=source2Sensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetKey(source2)?1.0f:0.0f, clamp2Type), -1f, 1f, source2Dead);
						break;
					}
				}
				if (!source3Absolute && source3!=null) {
					switch (source3Type) {
					case 0: // ginput source
						lastAxisValue+=source3Sensivity*GInputHelper.sourceWithDeadZone(clampValue(GInput.GetAxis(source3), clamp3Type), -1f, 1f, source3Dead);
						break;
					case 1:   // input source
						lastAxisValue+=source3Sensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetAxis(source3), clamp3Type), -1f, 1f, source3Dead);
						break;
					case 2:   // keycode source
						lastAxisValue+=source3Sensivity*GInputHelper.sourceWithDeadZone(clampValue(Input.GetKey(source3)?1.0f:0.0f, clamp3Type), -1f, 1f, source3Dead);
						break;
					}
				}
				
				// sum relative to absolute
				lastAxisValue_absolute+=lastAxisValue;
				
				// output clamp
				if (outputClamp){
					if (lastAxisValue_absolute<outputClampMin){
						lastAxisValue_absolute=outputClampMin;
					}
					if (lastAxisValue_absolute>outputClampMax){
						lastAxisValue_absolute=outputClampMax;
					}
				}
				// outputDead is applied after the clamp, on the range -1..1.
				lastAxisValue_absolute=GInputHelper.sourceWithDeadZone(lastAxisValue_absolute, -1f, 1f, outputDead);
				
				// filter
				ret=filterValue=(1f-filterCoef)*filterValue+filterCoef*lastAxisValue_absolute;
				return ret;
			}catch (Exception){
			}
			return lastAxisValue_absolute;
		}
		

	}
}
