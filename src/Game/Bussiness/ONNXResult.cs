namespace Game.Bussiness
{
    // 模型预测结果
    public struct ONNXResult
    {
        /// <summary>
        /// Whether the model advises a synthesis; both confidences are percentages (0 to 100).
        /// </summary>
        public bool need_synthesis;
        public float synthesis_confidence;
        public int hero_id;
        public string hero_name;
        public int star_level;
        public float hero_confidence;
    }
}
