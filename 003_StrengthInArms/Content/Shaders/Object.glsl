// STAND-IN placeholder shader (GLSL 1.10), turned into Worlds/Shaders/Object.xnb by stubs/EffectCompiler.
// Shader 0, the object pass of every Camera: the texture, with alpha = texture alpha * vertex alpha.
// The vertex colour is not a colour: its blue channel carries the flash amount, shown as a gold tint.
// Output is premultiplied (BlendState.AlphaBlend), so rgb is scaled by the vertex alpha too.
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
	c.rgb = mix(c.rgb, vec3(1.0, 0.75, 0.2) * c.a, min(1.0, vFrontColor.b * 2.0));
	gl_FragColor = c * vFrontColor.a;
}
