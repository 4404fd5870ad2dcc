<?xml version="1.0" encoding="utf-8"?>
<!-- The summary timesheet and summary expenses reports: per customer and project one row per
     task, category or day ($group, set by the including style sheet) with its hours or amount,
     the project's subtotal, then the total. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>

  <xsl:template match="Report" mode="body">
    <xsl:apply-templates select="Customer"/>
    <p class="total">Total: <xsl:value-of select="Total"/></p>
  </xsl:template>

  <xsl:template match="Customer|Project|ProjectsExpenses|TasksExpenses">
    <div class="{local-name()}">
      <xsl:choose>
        <xsl:when test="self::Customer"><h2><xsl:value-of select="@Name"/></h2></xsl:when>
        <xsl:when test="self::Project"><h3><xsl:value-of select="@Name"/></h3></xsl:when>
        <xsl:when test="self::ProjectsExpenses"><h3>Project expenses</h3></xsl:when>
        <xsl:otherwise><h3>Task expenses</h3></xsl:otherwise>
      </xsl:choose>
      <xsl:if test="@Amount"><p><xsl:value-of select="@Text"/>: <xsl:value-of select="@Amount"/></p></xsl:if>
      <xsl:if test="Task|Category|Date">
        <table>
          <tr><th><xsl:value-of select="$group"/></th><th>Total</th></tr>
          <xsl:for-each select="Task|Category|Date">
            <tr><td><xsl:value-of select="@Name|@Value"/></td><td class="num"><xsl:value-of select="@Hours|@Amount|Hours|Amount"/></td></tr>
          </xsl:for-each>
        </table>
      </xsl:if>
      <xsl:apply-templates select="Project|ProjectsExpenses|TasksExpenses"/>
      <xsl:if test="SubTotal"><p class="subtotal">Subtotal: <xsl:value-of select="SubTotal"/></p></xsl:if>
    </div>
  </xsl:template>
</xsl:stylesheet>
