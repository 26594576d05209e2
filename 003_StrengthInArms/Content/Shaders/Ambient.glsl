// STAND-IN placeholder shader (GLSL 1.10), turned into Worlds/Shaders/Ambient.xnb by stubs/EffectCompiler.
// Shader 10, the ambient composite: the camera image (slot 0) lit by the light map (slot 1):
// rgb * clamp(0.3 + value + light, 0, 1), alpha kept. With value 0.5 the scene shows at 80%, so lights stand out.
// MonoGame binds slot 1 from the texture parameter "lightmap" on every pass.Apply(), so a texture put
// straight into GraphicsDevice.Textures[1] is replaced by it (read as black while it is unset).
//! texture Texture 0
//! texture lightmap 1
//! param value float
#ifdef GL_ES
precision mediump float;
precision mediump int;
#endif
uniform vec4 ps_uniforms_vec4[1];
uniform sampler2D ps_s0;
uniform sampler2D ps_s1;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;
void main()
{
	vec4 c = texture2D(ps_s0, vTexCoord0.xy);
	vec3 light = texture2D(ps_s1, vTexCoord0.xy).rgb;
	c.rgb *= clamp(0.3 + ps_uniforms_vec4[0].x + light, 0.0, 1.0);
	gl_FragColor = c * vFrontColor;
}
