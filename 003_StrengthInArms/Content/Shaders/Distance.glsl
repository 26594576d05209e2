// STAND-IN placeholder shader (GLSL 1.10), turned into Worlds/Shaders/Distance.xnb by stubs/EffectCompiler.
// Shader 1, the distance map: where the texture is not transparent, writes the true distance
// (carried in the vertex colour's blue channel) into rgb, with alpha 1. No parameters.
//! texture Texture 0
#ifdef GL_ES
precision mediump float;
precision mediump int;
#endif
uniform sampler2D ps_s0;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;
void main()
{
	vec4 c = texture2D(ps_s0, vTexCoord0.xy);
	float d = vFrontColor.b;
	gl_FragColor = c.a > 0.0 ? vec4(d, d, d, 1.0) : vec4(0.0);
}
